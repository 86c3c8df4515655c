/*
 * Holds one version-file entry as strings and parses Version and ReleaseDate lazily, caching the
 * parsed result.
 */
using Microsoft.Win32;
using System;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Xml.Serialization;

namespace Ralverio.Common
{
    [Serializable]
    internal sealed class VersionFileRecord
    {
        internal string Version;
        internal string ReleaseDate;
        internal string DownloadURL;
        internal string SHA1;

        private System.Version versionObj;
        internal System.Version VersionObj
        {
            get
            {
                // If TryParse fails, x is null, so nothing is cached, the parse repeats on each
                // read and the property returns null. "1.2.3" gives Version 1.2.3 and is cached.
                if (versionObj is null)
                {
                    _ = System.Version.TryParse(Version, out var x);
                    versionObj = x;
                }
                return versionObj;
            }
        }

        private DateTime? releaseDateTime;
        internal DateTime ReleaseDateTime
        {
            get
            {
                // A failed parse stores DateTime.MinValue, which is cached like any other result.
                if (!releaseDateTime.HasValue)
                {
                    _ = DateTime.TryParse(ReleaseDate, out var x);
                    releaseDateTime = x;
                }
                return releaseDateTime.Value;
            }
        }
    }
}
