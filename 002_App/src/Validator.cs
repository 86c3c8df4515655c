using System.Management;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal static class Validator
{
    /// <summary>
    /// Reads the object's properties again from WMI.
    /// </summary>
    public static void Reload(ManagementBaseObject managementObject) => ((ManagementObject)managementObject).Get();
}
