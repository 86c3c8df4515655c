using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Storage settings of a virtual machine: the media inserted into one of its drives.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class ManagementEntity : WmiObjectBase
{
    private ManagementEntity(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }

    public static IEnumerable<ManagementEntity> GetInstances(ManagementScope scope, string condition)
        => WmiHelpers.GetInstances(scope, WmiHelpers.VirtualizationNamespace, "Msvm_StorageAllocationSettingData", condition).Cast<ManagementObject>().Select(obj => new ManagementEntity(obj));
}
