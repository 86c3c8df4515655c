using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Settings of one of a virtual machine's integration services.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class ManagedClass : WmiObjectBase
{
    internal const string ClassName = "Msvm_VssComponentSettingData";

    public ManagedClass(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }
}
