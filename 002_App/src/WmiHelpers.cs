using System;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;
using System.Text;

/// <summary>
/// Windows-only marking; calling these members from code that may run on other platforms raises
/// CA1416 analyzer warnings.
/// </summary>
[SupportedOSPlatform("windows")]
internal static class WmiHelpers
{
    internal const string VirtualizationNamespace = @"root\virtualization\v2";

    /// <summary>
    /// The class check of the generated wrappers: the object's own class or one it derives from.
    /// A wrapper whose class name was lost with its generated half passes null and takes any class.
    /// </summary>
    internal static bool IsClass(ManagementBaseObject obj, string className)
    {
        if (obj is null)
        {
            return false;
        }

        return className is null
            || string.Equals((string)obj["__CLASS"], className, StringComparison.OrdinalIgnoreCase)
            || obj["__DERIVATION"] is string[] parents && parents.Contains(className, StringComparer.OrdinalIgnoreCase);
    }

    internal static bool IsClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options, string className)
        => className is null
            || string.Equals(path.ClassName, className, StringComparison.OrdinalIgnoreCase)
            || IsClass(new ManagementObject(scope, path, options), className);

    /// <summary>
    /// Object path from a class path and key name/value pairs: Class.Key1="v1",Key2="v2".
    /// </summary>
    internal static string KeyPath(string classPath, params object[] namesAndValues)
    {
        var builder = new StringBuilder(classPath);

        for (var i = 0; i < namesAndValues.Length; i += 2)
        {
            var value = namesAndValues[i + 1] is ManagementPath path ? path.Path : namesAndValues[i + 1]?.ToString();

            builder.Append(i == 0 ? '.' : ',').Append(namesAndValues[i]).Append("=\"")
                .Append(value?.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
        }

        return builder.ToString();
    }

    internal static ManagementObjectCollection GetInstances(ManagementScope scope, string wmiNamespace, string className, string condition)
        => new ManagementObjectSearcher(scope ?? new ManagementScope(wmiNamespace), new SelectQuery(className, condition), new EnumerationOptions { EnsureLocatable = true }).Get();

    internal static ManagementObject CreateInstance(ManagementScope scope, string wmiNamespace, string className)
    {
        using var managementClass = new ManagementClass(scope ?? new ManagementScope(wmiNamespace), new ManagementPath(className), null);

        return managementClass.CreateInstance();
    }
}
