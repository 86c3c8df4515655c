/*
 * Lazily lists local volumes from Win32_Volume through a CIM session and records each one in
 * MountedDevicesCache. The cache key is built from the volume's mount point, LastWriteTime and
 * parsed volume GUID. Each cache write happens just before the matching pair is yielded, so a
 * partially enumerated sequence leaves a partially filled cache. A volume whose first mount point
 * is a drive root gets a second key based on its drive letter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ralverio.ImageMounter.IO.Native;
using Microsoft.Management.Infrastructure;

internal sealed partial class VolumeRegistry : CimQueryBase
{
    /// <summary>
    /// Enumerate device names and cache keys of volumes.
    /// </summary>
    /// <returns>Device name and cache key pairs.</returns>
    public static IEnumerable<(string Name, string Key)> GetMountedDeviceNamesEnumerator()
    {
        using CimSession s = CimSession.Create(null);
        CimInstance[] instances;
        try
        {
            // The query is materialized inside the try because yield cannot appear in a try with a
            // catch. A failed query is traced and the sequence ends empty.
            instances = [.. s.QueryInstances("root\\cimv2", "WQL", "SELECT VolumeGuid, Mountpoints, DriveType FROM Win32_Volume")];
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Refreshing mounted devices failed: " + ExceptionFormatter.Format(ex));

            yield break;
        }
        foreach (var instance in instances)
        {
            using (instance)
            {
                string mountpoint = (string)instance.CimInstanceProperties["Mountpoints"].Value;
                var lastwritetime_obj = instance.CimInstanceProperties["LastWriteTime"]?.Value;
                DateTime? lastwritetime = lastwritetime_obj as DateTime?;
                Guid.TryParse(instance.CimInstanceProperties["VolumeGuid"].Value as string, out var volumeguid);

                var guidstr = instance.CimInstanceProperties["VolumeGuid"].Value as string;
                if (guidstr is null)
                {
                    continue;
                }

                // Drops the first four characters and the last character of the mount point, so
                // \\?\Volume{x}\ gives Volume{x}. Colons, such as those in the time text, become
                // underscores.
                string key = $"{mountpoint.AsSpan()[4..^1]}$ {lastwritetime} {volumeguid}".Replace(':', '_');
                MountedDevicesCache[key] = guidstr;
                yield return (guidstr, key);

                var driveRoot = NativeFileIO.EnumerateVolumeMountPoints(mountpoint).FirstOrDefault();
                // Only a three-character root such as E:\ qualifies. It yields a key starting E$
                // for the same GUID string.
                if (driveRoot != null && driveRoot.Length == 3 && driveRoot[1] == ':' && driveRoot[2] == '\\')
                {
                    string driveKey = $"{driveRoot[0]}$ {lastwritetime} {volumeguid}".Replace(':', '_');
                    MountedDevicesCache[driveKey] = guidstr;
                    yield return (guidstr, driveKey);
                }
            }
        }
    }
}
