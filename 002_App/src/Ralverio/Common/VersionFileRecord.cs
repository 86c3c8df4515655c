/*
 * A serializable update record holding version, release date, download link and SHA1 as strings;
 * the version and date are parsed on first read and cached.
 */
using Ralverio.ImageMounter.IO;
using System;

namespace Ralverio.Common
{
    [Serializable()]
    internal sealed class VersionFileRecord
    {
        internal string Version;
        internal string ReleaseDate;
        internal string DownloadURL;
        internal string SHA1;

        private Version versionObj;

        internal Version VersionObj
        {
            get
            {
                // A null Version gives null. A malformed string throws from the constructor on
                // every read, since nothing is cached.
                if (versionObj is null && Version is not null)
                    versionObj = new Version(Version);

                return versionObj;
            }
        }

        private DateTime? releaseDateTime;

        internal DateTime ReleaseDateTime
        {
            get
            {
                if (!releaseDateTime.HasValue)
                {
                    // The date must match the resource format exactly and is read as local time; a
                    // failed parse throws InvalidDataException and is retried on the next read.
                    if (!DateTime.TryParseExact(ReleaseDate, ResourceStrings.tds(114895123), System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime ts))
                        throw new System.IO.InvalidDataException(ResourceStrings.tds(114895204));

                    releaseDateTime = ts;
                }

                return releaseDateTime.Value;
            }
        }
    }
}
