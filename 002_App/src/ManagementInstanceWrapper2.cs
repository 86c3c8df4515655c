using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// A system management service: the virtual-machine one, or the one for virtual switches, which
/// defines systems the same way.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class ManagementInstanceWrapper2 : WmiObjectBase
{
    public ManagementInstanceWrapper2(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }

    public uint DefineSystem(ManagementPath referenceConfiguration, string[] resourceSettings, string systemSettings, out ManagementPath job, out ManagementPath resultingSystem)
    {
        var outParams = Invoke(nameof(DefineSystem), "ReferenceConfiguration", referenceConfiguration?.Path, "ResourceSettings", resourceSettings, "SystemSettings", systemSettings);
        job = OutPath(outParams, "Job");
        resultingSystem = OutPath(outParams, "ResultingSystem");
        return ReturnValue(outParams);
    }

    public uint AddResourceSettings(ManagementPath affectedConfiguration, string[] resourceSettings, out ManagementPath job, out ManagementPath[] resultingResourceSettings)
    {
        var outParams = Invoke(nameof(AddResourceSettings), "AffectedConfiguration", affectedConfiguration.Path, "ResourceSettings", resourceSettings);
        job = OutPath(outParams, "Job");
        resultingResourceSettings = OutPaths(outParams, "ResultingResourceSettings");
        return ReturnValue(outParams);
    }

    public uint ModifyResourceSettings(string[] resourceSettings, out ManagementPath job, out ManagementPath[] resultingResourceSettings)
    {
        var outParams = Invoke(nameof(ModifyResourceSettings), "ResourceSettings", resourceSettings);
        job = OutPath(outParams, "Job");
        resultingResourceSettings = OutPaths(outParams, "ResultingResourceSettings");
        return ReturnValue(outParams);
    }

    public uint ModifySystemSettings(string systemSettings, out ManagementPath job)
    {
        var outParams = Invoke(nameof(ModifySystemSettings), "SystemSettings", systemSettings);
        job = OutPath(outParams, "Job");
        return ReturnValue(outParams);
    }

    public uint RemoveResourceSettings(ManagementPath[] resourceSettings, out ManagementPath job)
    {
        var outParams = Invoke(nameof(RemoveResourceSettings), "ResourceSettings", System.Array.ConvertAll(resourceSettings, path => path.Path));
        job = OutPath(outParams, "Job");
        return ReturnValue(outParams);
    }

    public uint DestroySystem(ManagementPath affectedSystem, out ManagementPath job)
    {
        var outParams = Invoke(nameof(DestroySystem), "AffectedSystem", affectedSystem.Path);
        job = OutPath(outParams, "Job");
        return ReturnValue(outParams);
    }
}
