/*
 * Grid row model for a physical disk; DisplayName attributes supply the captions for size, model,
 * disk number and mount points.
 */
using Ralverio.ImageMounter.IO.Devices;
using System;
using System.ComponentModel;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    internal sealed class PhysicalDiskItem
    {
        private readonly uint deviceNumber;
        private readonly uint referenceCount;
        private readonly bool isDiffEnabled;
        private readonly bool isReadOnly;
        private readonly ulong length;
        private readonly string name;
        private string model;
        private readonly string diskSize;
        private readonly string mountPoints;
        private readonly string diskNumber;
        private readonly string actualDiskSize;
        private readonly string diffPath;
        private readonly WriteFilterStatistics? writeFilterStatistics;

        /// <summary>
        /// Returns the stored diskSize string unchanged.
        /// </summary>
        [DisplayName("Size")]
        public string SizeText => diskSize;

        /// <summary>
        /// Model, DiskNumber and MountPoints are init-only auto-properties with their own backing
        /// storage, separate from the model, diskNumber and mountPoints fields.
        /// </summary>
        [DisplayName("Model")]
        public string Model { get; init; }

        [DisplayName("Disk number")]
        public string DiskNumber { get; init; }

        [DisplayName("Mount points")]
        public string MountPoints { get; init; }
    }
}
