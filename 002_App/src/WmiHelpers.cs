using System.Runtime.Versioning;

/// <summary>
/// Windows-only marking; calling these members from code that may run on other platforms raises
/// CA1416 analyzer warnings.
/// </summary>
[SupportedOSPlatform("windows")]
internal static class WmiHelpers
{
}
