/*
 * Fills two read-only flags once, in the static constructor: an NT 6.0-or-later platform check and
 * the result of QueryElevation(os), which stays false unless the parameterless QueryElevation()
 * returns true.
 */
using System;

internal static partial class ElevationChecker
{
    private static readonly Boolean IsVistaOrLater;

    private static readonly Boolean IsElevated;

    static ElevationChecker()
    {
        OperatingSystem os = Environment.OSVersion;
        IsVistaOrLater = os.Platform == PlatformID.Win32NT && os.Version >= new Version(major: 6, minor: 0);
        if (QueryElevation())
        {
            try
            {
                Boolean resolved = QueryElevation(os);
                IsElevated = resolved;
            }
            catch
            {
                // Any exception from the query leaves the flag false.
                IsElevated = false;
            }
        }
    }
}
