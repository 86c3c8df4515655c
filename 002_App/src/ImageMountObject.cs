using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Settings of a virtual machine's serial port.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class ImageMountObject : WmiObjectBase
{
    internal const string ClassName = "Msvm_SerialPortSettingData";

    public ImageMountObject(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }
}
