using System.ComponentModel;
using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Settings of a virtual hard disk file: its path, type, format, parent and sizes.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class DiskSettingData : WmiObjectBase
{
    private DiskSettingData(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }

    public enum DiskType : ushort
    {
        Fixed = 2,
        Dynamic = 3,
        Differencing = 4,
    }

    public enum DiskFormat : ushort
    {
        VHD = 2,
        VHDX = 3,
    }

    public static DiskSettingData CreateInstance()
        => new(WmiHelpers.CreateInstance(null, WmiHelpers.VirtualizationNamespace, "Msvm_VirtualHardDiskSettingData"));

    public void SetPath(ManagementPath path) => LateBoundObject["Path"] = path.Path;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DiskType Type { set => LateBoundObject["Type"] = (ushort)value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DiskFormat Format { set => LateBoundObject["Format"] = (ushort)value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ParentPath { set => LateBoundObject["ParentPath"] = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ulong MaxInternalSize { set => LateBoundObject["MaxInternalSize"] = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public uint BlockSize { set => LateBoundObject["BlockSize"] = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public uint LogicalSectorSize { set => LateBoundObject["LogicalSectorSize"] = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public uint PhysicalSectorSize { set => LateBoundObject["PhysicalSectorSize"] = value; }
}
