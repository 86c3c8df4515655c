using System.Reflection;
using System.Runtime.InteropServices;

internal static class RuntimeReport
{
    /// <summary>
    /// The program's version and the runtime it runs on, for the about box.
    /// </summary>
    internal static string GetVersionText() =>
        $"{Assembly.GetEntryAssembly()?.GetName().Version} ({RuntimeInformation.FrameworkDescription}, {RuntimeInformation.ProcessArchitecture})";
}
