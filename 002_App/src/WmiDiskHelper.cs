using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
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
