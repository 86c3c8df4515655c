/*
 * Queries the Windows storage WMI namespace for volumes and builds ".vhd" alias file names for
 * each one, one from its path and one from its drive letter. Each alias is recorded against the
 * volume's UniqueId in a name table. GetBackingDisk fills that table on first use by draining
 * GetVolumeInfo, then maps a file name back to its volume. GetPathAliases pairs a given path with
 * alias names.
 */
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.IO.Native;
using Microsoft.Management.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Diagnostics.CodeAnalysis;

internal sealed partial class DiskLengthCache : ConnectionOptions
{
    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
    public static IEnumerable<(string VolumeMountPoint, string VolumeName)> GetVolumeInfo()
    {
        // The session is for the local computer and is disposed only when the iterator finishes or
        // is disposed.
        using var session = CimSession.Create(null);

        CimInstance[] vsswmi;

        try
        {
            vsswmi = session.QueryInstances(@"root\microsoft\windows\storage", "WQL", "SELECT * FROM MSFT_Volume").ToArray();
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(nameof(GetVolumeInfo) + " failed: " + ExceptionFormatter.Format(ex));
            // A failed query ends the sequence empty instead of throwing.
            yield break;
        }

        foreach (var vol in vsswmi)
        {
            using (vol)
            {
                var volumeName = (string)vol.CimInstanceProperties["Path"].Value;
                var createDate = vol.CimInstanceProperties["FileSystemLabel"].Value as DateTime?;
                var serialNumber = vol.CimInstanceProperties["UniqueId"].Value;

                // A UniqueId that is not a GUID leaves guid at its default value, which still goes
                // into the alias.
                Guid.TryParse(vol.CimInstanceProperties["UniqueId"].Value as string, out var guid);

                if (serialNumber is string vssSerialNumber)
                {
                    // Drops the first four characters and the last one of Path, then appends the
                    // date and GUID. Replace turns every colon into an underscore, including the
                    // time separators, so 12:30:05 becomes 12_30_05.
                    var vssSerial = $"{volumeName[4..^1]}_{createDate:yyyy-MM-dd_HH:mm:ss}_{guid}.vhd".Replace(':', '_');

                    // The table is filled as a side effect of enumeration, so an alias is recorded
                    // only when the caller reaches it.
                    caseInsensitiveNames[vssSerial] = vssSerialNumber;

                    yield return new(vssSerialNumber, vssSerial);

                    var mountPoint = NativeFileIO.EnumerateVolumeMountPoints(volumeName).FirstOrDefault();

                    // Only the first mount point is checked, and it gets a drive-letter alias only
                    // in the root form X:\.
                    if (mountPoint is not null && mountPoint.Length == 3 && mountPoint[1] == ':' && mountPoint[2] == '\\')
                    {
                        var drivePath = $"{mountPoint[0]}_{createDate:yyyy-MM-dd_HH:mm:ss}_{guid}.vhd".Replace(':', '_');

                        caseInsensitiveNames[drivePath] = vssSerialNumber;

                        yield return new(vssSerialNumber, drivePath);
                    }
                }
            }
        }
    }

    public static IEnumerable<(string VolumeMountPoint, string VolumeName)> GetPathAliases(string path)
    {
        if (path.Length == 2 && path[1] == ':')
        {
            // A bare drive letter such as D: yields the alias D.vhd.
            yield return new("" + path, $"{path[0]}.vhd");
        }
        else if ((path.StartsWith("", StringComparison.Ordinal) && path[path.Length - 1] == '}')
            || (path.StartsWith("", StringComparison.Ordinal) && path.Contains("")))
        {
            yield return new("" + path, path + ".vhd");
        }
        else if (path.StartsWith("", StringComparison.Ordinal))
        {
            yield return new("" + path, path + ".vhd");

            yield return new("" + path, path + "");
        }
        else if (path.StartsWith("", StringComparison.Ordinal))
        {
            yield return new("" + path, path + "");
        }
    }

    /// <summary>
    /// The volume behind a file that stands for a volume under one of the alias names that
    /// <see cref="GetVolumeInfo"/> makes, with <see cref="DiskImageFormat.None"/> as its format;
    /// (null, None) for any other file.
    /// </summary>
    public static (string, DiskImageFormat) GetBackingDisk(string path)
    {
        // The aliases are recorded while GetVolumeInfo is drained. If no volume yields a name,
        // this repeats on every call.
        if (caseInsensitiveNames.IsEmpty)
        {
            foreach (var _ in GetVolumeInfo())
            {
            }
        }

        // Only the file-name part of path is looked up, and trailing backslashes are trimmed from
        // the value found.
        return spanLookup.TryGetValue(System.IO.Path.GetFileName(path.AsSpan()), out var volume)
            ? (volume.TrimEnd('\\'), DiskImageFormat.None)
            : (null, DiskImageFormat.None);
    }
}
