using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal static partial class WmiDiskHelper
{
    private static readonly string WindowsImageTempDirectory;
    private static readonly Guid VioStorHardwareIds_BusTypeGuid;

    private static readonly ReadOnlyDictionary<uint, string> ControlCodeNames;

    static WmiDiskHelper()
    {
        // Read once at type initialization, so later changes to the temp path environment
        // variables are not picked up.
        WindowsImageTempDirectory = Path.GetTempPath();
        VioStorHardwareIds_BusTypeGuid = new(GetBusTypeGuidData());
        // The read-only wrapper keeps the table fixed after initialization; codes not listed make
        // the indexer throw, so look up with TryGetValue.
        ControlCodeNames = new(new Dictionary<uint, string>
        {
            [0] = "IOCTL_DISK_GET_DRIVE_GEOMETRY",
            [0x1000] = "IOCTL_DISK_GET_PARTITION_INFO",
            [0x8000] = "IOCTL_OFFDEMAND_REHYDRATE_FILE",
            [0x8001] = "IOCTL_OFFDEMAND_NOTIFY_FILE_OPEN_COMPLETED",
            [0x8002] = "IOCTL_OFFDEMAND_NOTIFY_DELETE_COMPLETED",
            [0x8003] = "IOCTL_OFFDEMAND_NOTIFY_RENAME_COMPLETED",
            [0x8004] = "IOCTL_OFFDEMAND_NOTIFY_FILE_OPEN",
            [0x8005] = "IOCTL_OFFDEMAND_NOTIFY_FILE_CLOSED",
            [0x8006] = "IOCTL_OFFDEMAND_GET_PLACEHOLDER_INFORMATION",
            [0x8007] = "IOCTL_OFFDEMAND_CONVERT_TO_PLACEHOLDER_WITH_REPARSE_POINT",
            [0x8008] = "IOCTL_OFFDEMAND_GET_REHYDRATION_STATE",
            [0x8009] = "IOCTL_OFFDEMAND_NOTIFY_FILE_BASIC_INFORMATION_CHANGE",
            [0x800A] = "IOCTL_OFFDEMAND_SET_PIN_STATE",
            [0x800B] = "IOCTL_OFFDEMAND_SET_FILE_SIZES",
            [0x800C] = "IOCTL_OFFDEMAND_CREATE_PLACEHOLDER",
            [0x800D] = "IOCTL_OFFDEMAND_DELETE_FILE",    
            [0x800E] = "IOCTL_OFFDEMAND_RENAME_FILE",
        });
    }

    /// <summary>
    /// Stand-in for the system's bus type Guid (README): its bytes were lost with the rest of this
    /// class, so these are zero bytes; nothing reads the field.
    /// </summary>
    private static byte[] GetBusTypeGuidData() => new byte[16];

    /// <summary>
    /// Virtualization namespace on the named host, or on this machine for null.
    /// </summary>
    public static ManagementScope GetScope(string host)
        => new(host is null ? WmiHelpers.VirtualizationNamespace : $@"\\{host}\{WmiHelpers.VirtualizationNamespace}");

    private static IEnumerable<ManagementObject> GetRelated(ManagementBaseObject obj, string className)
        => ((ManagementObject)obj).GetRelated(className).Cast<ManagementObject>();

    private static T First<T>(IEnumerable<ManagementObject> objects, Func<ManagementObject, T> create) where T : class
        => objects.FirstOrDefault() is { } obj ? create(obj) : null;

    private static string Quote(string value) => value.Replace("\\", "\\\\").Replace("'", "\\'");

    /// <summary>
    /// The virtual machine whose display name or id is name.
    /// </summary>
    public static WmiInstanceWrapper GetVirtualMachine(ManagementScope scope, string name)
        => WmiInstanceWrapper.GetInstances(scope, $"{ResourceStrings.GetString(114863977)} = '{Quote(name)}' OR Name = '{Quote(name)}'").FirstOrDefault();

    public static ManagementInstanceWrapper2 GetManagementService(ManagementScope scope)
        => First(WmiHelpers.GetInstances(scope, WmiHelpers.VirtualizationNamespace, "Msvm_VirtualSystemManagementService", null).Cast<ManagementObject>(), obj => new ManagementInstanceWrapper2(obj));

    /// <summary>
    /// The service that defines virtual switches.
    /// </summary>
    public static ManagementInstanceWrapper2 GetSystemService(ManagementScope scope)
        => First(WmiHelpers.GetInstances(scope, WmiHelpers.VirtualizationNamespace, "Msvm_VirtualEthernetSwitchManagementService", null).Cast<ManagementObject>(), obj => new ManagementInstanceWrapper2(obj));

    public static IEnumerable<ManagementWrapper4> GetSwitches(ManagementScope scope)
        => ManagementWrapper4.GetInstances(scope, null).Cast<ManagementWrapper4>();

    /// <summary>
    /// The current settings of a virtual machine.
    /// </summary>
    public static WmiRecord3 GetSystemSettings(WmiInstanceWrapper system)
        => First(system.abzu.GetRelated(WmiRecord3.CreatedClassName, "Msvm_SettingsDefineState", null, null, null, null, false, null).Cast<ManagementObject>(), obj => new WmiRecord3(obj));

    public static ManagementObjectWrapper15 GetMemorySettings(WmiRecord3 settings)
        => First(GetRelated(settings.LateBoundObject, ManagementObjectWrapper15.CreatedClassName), obj => new ManagementObjectWrapper15(obj));

    public static WmiObjectWrapper GetProcessorSettings(WmiRecord3 settings)
        => First(GetRelated(settings.LateBoundObject, WmiObjectWrapper.CreatedClassName), obj => new WmiObjectWrapper(obj));

    public static WmiServiceInstance ahka(WmiRecord3 settings)
        => First(GetRelated(settings.LateBoundObject, WmiServiceInstance.CreatedClassName), obj => new WmiServiceInstance(obj));

    public static ManagedClass ahkb(WmiRecord3 settings)
        => First(GetRelated(settings.LateBoundObject, ManagedClass.ClassName), obj => new ManagedClass(obj));

    public static WmiInstance4 ahkc(WmiRecord3 settings)
        => First(GetRelated(settings.LateBoundObject, WmiInstance4.CreatedClassName), obj => new WmiInstance4(obj));

    /// <summary>
    /// The serial ports of a virtual machine, in the order of their ids.
    /// </summary>
    public static List<ImageMountObject> ahjw(WmiInstanceWrapper system)
    {
        using var settings = GetSystemSettings(system) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114863588));

        return GetRelated(settings.LateBoundObject, ImageMountObject.ClassName).OrderBy(obj => (string)obj["InstanceID"], StringComparer.Ordinal).Select(obj => new ImageMountObject(obj)).ToList();
    }

    /// <summary>
    /// Generation of a virtual machine, read from the number ending its sub-type.
    /// </summary>
    public static ConnectMode GetGeneration(WmiInstanceWrapper system)
    {
        using var settings = GetSystemSettings(system) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114863588));

        var subType = (string)settings.LateBoundObject[ResourceStrings.GetString(114858667)];
        var prefix = ResourceStrings.GetString(114863583);

        return subType is not null && subType.StartsWith(prefix, StringComparison.Ordinal)
            ? (ConnectMode)int.Parse(subType.AsSpan(prefix.Length))
            : ConnectMode.G1;
    }

    /// <summary>
    /// The default settings of a resource sub-type, the template that new resources are made from.
    /// </summary>
    public static WmiRecord2 GetDefaultResourceSettings(ManagementScope scope, string resourceSubType)
        => WmiRecord2.GetInstances(scope, $"{ResourceStrings.GetString(114861869)} AND ResourceSubType = '{Quote(resourceSubType)}'").OfType<WmiRecord2>().FirstOrDefault();

    /// <summary>
    /// The default storage settings (media) of a resource sub-type.
    /// </summary>
    public static ManagementEntity GetDefaultSettings(ManagementScope scope, string resourceSubType)
        => ManagementEntity.GetInstances(scope, $"{ResourceStrings.GetString(114861869)} AND ResourceSubType = '{Quote(resourceSubType)}'").FirstOrDefault();

    /// <summary>
    /// The default settings of a drive that passes a host disk through.
    /// </summary>
    public static WmiRecord2 GetDefaultDiskSettings(ManagementScope scope)
        => GetDefaultResourceSettings(scope, ResourceStrings.GetString(114927892));

    /// <summary>
    /// Controller number index among a virtual machine's resources of the sub-type key.
    /// </summary>
    public static WmiRecord2 GetController(WmiInstanceWrapper system, string key, int index)
    {
        using var settings = GetSystemSettings(system);

        if (settings is null)
        {
            return null;
        }

        return GetRelated(settings.LateBoundObject, WmiRecord2.CreatedClassName)
            .Where(obj => key.Equals((string)obj["ResourceSubType"], StringComparison.OrdinalIgnoreCase))
            .OrderBy(obj => (string)obj["Address"], StringComparer.Ordinal)
            .ThenBy(obj => (string)obj["InstanceID"], StringComparer.Ordinal)
            .Select(obj => new WmiRecord2(obj))
            .ElementAtOrDefault(index);
    }

    private static IEnumerable<ManagementObject> GetChildren(WmiRecord2 controller)
    {
        var parent = controller.GetPath().RelativePath;

        return GetRelated(controller.LateBoundObject, WmiRecord3.CreatedClassName)
            .SelectMany(settings => GetRelated(settings, WmiRecord2.CreatedClassName))
            .Where(obj => obj[ResourceStrings.GetString(114858772)] is string path && string.Equals(new ManagementPath(path).RelativePath, parent, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The resource at address on the controller.
    /// </summary>
    public static WmiRecord2 GetChildResource(WmiRecord2 controller, int address)
        => First(GetChildren(controller).Where(obj => (string)obj[ResourceStrings.GetString(114858849)] == address.ToString()), obj => new WmiRecord2(obj));

    /// <summary>
    /// The lowest address on the controller that no resource uses.
    /// </summary>
    public static int ahkg(WmiInstanceWrapper system, string key, int index)
    {
        using var controller = GetController(system, key, index)
            ?? throw new MissingWmiObjectException($"{ResourceStrings.GetString(114861271)}{index}{ResourceStrings.GetString(114858810)}{key}{ResourceStrings.GetString(114908512)}");

        var used = GetChildren(controller).Select(obj => (string)obj[ResourceStrings.GetString(114858849)]).ToHashSet();

        var address = 0;

        while (used.Contains(address.ToString()))
        {
            address++;
        }

        return address;
    }

    /// <summary>
    /// Path of the resource at address on a virtual machine's controller, or null.
    /// </summary>
    public static string GetDiskName(WmiInstanceWrapper system, string key, int index, int address)
    {
        using var controller = GetController(system, key, index);
        using var drive = controller is null ? null : GetChildResource(controller, address);

        return drive?.GetPath().Path;
    }

    /// <summary>
    /// An object path without its server and namespace.
    /// </summary>
    public static string GetShortName(string path) => path is null ? null : new ManagementPath(path).RelativePath;

    public static WmiInstance2 GetPhysicalDisk(ManagementScope scope, int diskNumber)
        => WmiInstance2.GetInstances(scope, $"DriveNumber = {diskNumber}").OfType<WmiInstance2>().FirstOrDefault();

    /// <summary>
    /// Sets a property only where the object's class has it.
    /// </summary>
    public static void SetValue(ManagementBaseObject obj, string name, bool value)
    {
        foreach (PropertyData property in obj.Properties)
        {
            if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                property.Value = value;
            }
        }
    }

    /// <summary>
    /// Port settings, from the default template, named name.
    /// </summary>
    public static WmiObjectWrapper9 ahjn(ManagementScope scope, string name)
    {
        using var template = WmiObjectWrapper9.GetInstances(scope, ResourceStrings.GetString(114861869)).OfType<WmiObjectWrapper9>().First();

        var settings = new WmiObjectWrapper9((ManagementBaseObject)template.LateBoundObject.Clone());
        settings.LateBoundObject[ResourceStrings.GetString(114863977)] = name;

        return settings;
    }
}

/// <summary>
/// Equality compares all six members; the object-typed ones use their own Equals.
/// </summary>
internal readonly record struct DiskIdentity2(
    Guid VioStorHardwareIds_BusTypeGuid,
    string InstanceID,
    string Apath,
    object Physical_Device_Object_Name,
    object Device,
    object Port);
