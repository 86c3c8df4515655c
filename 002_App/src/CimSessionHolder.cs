using System.Linq;
using Microsoft.Management.Infrastructure;

/// <summary>
/// This machine's memory, read through a CIM session from the operating system's figures.
/// </summary>
internal static class CimSessionHolder
{
    /// <summary>
    /// Free physical memory, in bytes.
    /// </summary>
    public static ulong GetAvailableBytes() => QueryOperatingSystem("FreePhysicalMemory") * 1024;

    /// <summary>
    /// Physical memory that the system can use, in KiB.
    /// </summary>
    public static ulong GetMemorySize() => QueryOperatingSystem("TotalVisibleMemorySize");

    private static ulong QueryOperatingSystem(string property)
    {
        using var session = CimSession.Create(null);
        using var system = session.QueryInstances(@"root\cimv2", "WQL", $"SELECT {property} FROM Win32_OperatingSystem").First();
        return (ulong)system.CimInstanceProperties[property].Value;
    }
}
