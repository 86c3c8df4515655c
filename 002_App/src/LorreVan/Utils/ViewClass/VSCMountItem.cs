/*
 * Describes one mountable snapshot as a row for a data-bound grid. Only Selected sends change
 * notifications, while the other properties are set once and marked read-only or hidden. Delegates
 * supply streams for the snapshot contents and for its slack regions when they are requested.
 */
#nullable enable
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    public sealed class VSCMountItem : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Starts as true, so a new snapshot row is checked for mounting by default.
        /// </summary>
        private bool selected = true;

        public event PropertyChangingEventHandler? PropertyChanging;

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanging(PropertyChangingEventArgs e) => PropertyChanging?.Invoke(this, e);

        protected void OnPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);

        [Browsable(false)]
        [DisplayName("Mount")]
        public bool Selected
        {
            get => selected;
            set
            {
                // The events fire only on a real change, with Changing raised before the field is
                // assigned and Changed raised after.
                if (selected != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs(nameof(Selected)));
                    selected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Selected)));
                }
            }
        }

        [DisplayName("Timestamp UTC")]
        [ReadOnly(true)]
        public DateTime CreationTimestamp { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string? SnapshotDeviceObject { get; set; }

        [DisplayName("Object name on local workstation")]
        [ReadOnly(true)]
        public string SnapshotDeviceObjectView => SnapshotDeviceObject ?? "";

        [Browsable(false)]
        [ReadOnly(true)]
        public string? OriginalVolumeName { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string? DevicePath { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public Guid SnapshotId { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public string? OriginalImageFile { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public Func<Stream?>? OpenAsStream { get; set; }

        [Browsable(false)]
        [ReadOnly(true)]
        public Func<Stream?>? GetSlackRegionsAsStream { get; set; }

        public override string ToString()
            => $@"{OriginalVolumeName ?? DevicePath}
Time: {CreationTimestamp:yyyy'-'MM'-'ddTHH':'mm'UTC'}
SnapshotId: {SnapshotId}".Replace(@"\\?\", string.Empty).Replace("{", string.Empty).Replace(':', '_').Replace(' ', '_');
    }
}
