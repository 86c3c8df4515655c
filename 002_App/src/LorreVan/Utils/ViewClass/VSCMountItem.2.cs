/*
 * Describes one snapshot for a selection grid. Browsable(false) hides a property from the grid and
 * ReadOnly(true) blocks editing. As a result, only the timestamp and the object-name text show,
 * and both show as read-only columns.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    public sealed class VSCMountItem : INotifyPropertyChanged, INotifyPropertyChanging
    {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        [DisplayName("Mount")]
        public bool Selected { get; set; }

        [DisplayName("Timestamp UTC")]
        [ReadOnly(true)]
        public DateTime CreationTimestamp { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string SnapshotDeviceObject { get; set; }

        /// <summary>
        /// Prefixes a fixed caption to SnapshotDeviceObject; a null device object interpolates as
        /// empty, leaving only the prefix.
        /// </summary>
        [DisplayName("Object name on local workstation")]
        [ReadOnly(true)]
        public string SnapshotDeviceObjectView => $@"## on local computer ('diskpart'){SnapshotDeviceObject}";

        [Browsable(false)]
        [ReadOnly(true)]
        public string OriginalVolumeName { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string DevicePath { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public Guid SnapshotId { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string OriginalImageFile { get; set; }

        /// <summary>
        /// These delegates produce streams on demand, so nothing is opened until a caller invokes
        /// one.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public Func<Stream> OpenAsStream { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public Func<Stream> GetSlackRegionsAsStream { get; set; }
    }
}
