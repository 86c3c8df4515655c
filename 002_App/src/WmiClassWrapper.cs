using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Settings of a virtual switch, created new for defining one.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class WmiClassWrapper : WmiObjectBase
{
    private WmiClassWrapper(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }

    public static WmiClassWrapper CreateInstance(ManagementScope scope)
        => new(WmiHelpers.CreateInstance(scope, WmiHelpers.VirtualizationNamespace, "Msvm_VirtualEthernetSwitchSettingData"));
}
