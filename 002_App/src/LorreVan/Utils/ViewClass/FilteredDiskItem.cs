/*
 * Grid row model whose DisplayName attributes give the column captions for size, description and
 * diff size.
 */
using System;
using System.ComponentModel;
using Ralverio.ImageMounter.IO.Devices;
using LorreVan;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    internal sealed class FilteredDiskItem
    {
        private readonly uint deviceNumber;
        private readonly uint referenceCount;
        private readonly bool isDiffEnabled;
        private readonly bool isReadOnly;
        private readonly ulong length;
        private readonly string diskSize;
        private readonly string diskSizeDiff;
        private readonly string diffPath;
        private readonly string mountPoints;
        private readonly WriteFilterStatistics writeFilterStatistics;

        /// <summary>
        /// SizeText and DiffSizeText return the stored diskSize and diskSizeDiff strings as they
        /// are, without formatting length.
        /// </summary>
        [DisplayName("Size")]
        public string SizeText => diskSize;

        /// <summary>
        /// Init-only, so it can be set only in an object initializer or constructor.
        /// </summary>
        [DisplayName("Description")]
        public string Description { get; init; }

        [DisplayName("Diff size")]
        public string DiffSizeText => diskSizeDiff;
    }
}
