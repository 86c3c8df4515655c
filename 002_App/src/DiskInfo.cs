using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DiscUtils;
using DiscUtils.Iso9660;
using DiscUtils.Streams;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.SpecializedProviders;
using Ralverio.ImageMounter.IO.Streams;

internal partial struct DiskInfo : System.IEquatable<DiskInfo>
{
    private bool isOpticalImage;

    private bool isWritable;

    private long diskSize;

    private uint sectorSize;

    private bool isPhysicalDisk;

    private bool supportsFileSystem;

    private int partitionCount;

    private System.Collections.Generic.IReadOnlyCollection<LookupKey> keys;

    public DiskInfo(bool isOpticalImage, bool isWritable, long diskSize, uint sectorSize, bool isPhysicalDisk, bool supportsFileSystem, int partitionCount,
        System.Collections.Generic.IReadOnlyCollection<LookupKey> keys)
    {
        this.isOpticalImage = isOpticalImage;
        this.isWritable = isWritable;
        this.diskSize = diskSize;
        this.sectorSize = sectorSize;
        this.isPhysicalDisk = isPhysicalDisk;
        this.supportsFileSystem = supportsFileSystem;
        this.partitionCount = partitionCount;
        this.keys = keys;
    }

    public long DiskSize
    {
        readonly get
        {
            ref readonly DiskInfo info = ref this;
            return info.diskSize;
        }
        set
        {
            this.diskSize = value;
        }
    }

    public override readonly string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.GetString(114819586));
        builder.Append(ResourceStrings.GetString(114895292));
        if (this.PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    public static bool operator !=(DiskInfo left, DiskInfo right)
    {
        DiskInfo first = left;
        return !(first == right);
    }

    public static bool operator ==(DiskInfo left, DiskInfo right)
    {
        DiskInfo second = right;
        return left.Equals(second);
    }

    public override readonly int GetHashCode()
    {
        ref readonly DiskInfo self = ref this;
        return ((((((((System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(self.isOpticalImage) * -1521134295 +
                      System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.isWritable)) * -1521134295 +
                     System.Collections.Generic.EqualityComparer<long>.Default.GetHashCode(this.diskSize)) * -1521134295 +
                    System.Collections.Generic.EqualityComparer<uint>.Default.GetHashCode(this.sectorSize)) * -1521134295 +
                   System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.isPhysicalDisk)) * -1521134295 +
                  System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.supportsFileSystem)) * -1521134295 +
                 System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this.partitionCount)) * -1521134295 +
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyCollection<LookupKey>>
                    .Default.GetHashCode(this.keys)));
    }

    public override readonly bool Equals(object obj)
    {
        if (obj is DiskInfo)
        {
            ref readonly DiskInfo self = ref this;
            return self.Equals((DiskInfo)obj);
        }

        return false;
    }

    public readonly bool Equals(DiskInfo other)
    {
        if (System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isOpticalImage, other.isOpticalImage) &&
            System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isWritable, other.isWritable))
        {
            return System.Collections.Generic.EqualityComparer<long>.Default.Equals(this.diskSize, other.diskSize) &&
                   System.Collections.Generic.EqualityComparer<uint>.Default.Equals(this.sectorSize, other.sectorSize) &&
                   System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isPhysicalDisk, other.isPhysicalDisk) &&
                   System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.supportsFileSystem, other.supportsFileSystem) &&
                   System.Collections.Generic.EqualityComparer<int>.Default.Equals(this.partitionCount, other.partitionCount) &&
                   System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyCollection<LookupKey>>
                       .Default.Equals(this.keys, other.keys);
        }

        return false;
    }

    public readonly bool IsOpticalImage() => isOpticalImage;

    public readonly bool IsWritable() => isWritable;

    public readonly uint GetSectorSize() => sectorSize;

    /// <summary>
    /// True when the image holds a recognised partition table.
    /// </summary>
    public readonly bool IsPhysicalDisk() => isPhysicalDisk;

    public readonly bool SupportsFileSystem() => supportsFileSystem;

    public readonly System.Collections.Generic.IReadOnlyCollection<LookupKey> GetDetails() => keys;

    private readonly bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append($"IsOpticalImage = {isOpticalImage}, IsWritable = {isWritable}, DiskSize = {diskSize}, SectorSize = {sectorSize}, IsPhysicalDisk = {isPhysicalDisk}, SupportsFileSystem = {supportsFileSystem}, PartitionCount = {partitionCount}, Keys = {keys}");
        return true;
    }

    /// <summary>
    /// Opens the image with the provider that its type selects. Multi-part raw images continue in
    /// files whose numeric extension counts up from the given one.
    /// </summary>
    internal static IDevioProvider OpenProvider(string imagePath, DevioServiceFactory.ProviderType providerType, FileAccess access)
    {
        var share = access.HasFlag(FileAccess.Write) ? FileShare.Read : FileShare.ReadWrite | FileShare.Delete;

        switch (providerType)
        {
            case DevioServiceFactory.ProviderType.None:
                return new DevioProviderFromStream(new FileStream(imagePath, FileMode.Open, access, share), true);

            case DevioServiceFactory.ProviderType.DiscUtils:
                var disk = DevioServiceFactory.GetDiscUtilsVirtualDisk(imagePath, access);
                return new DevioProviderFromStream(disk.Content, true)
                {
                    SectorSize = (uint)disk.SectorSize
                };

            case DevioServiceFactory.ProviderType.MultiPartRaw:
                var extension = Path.GetExtension(imagePath).TrimStart('.');
                var parts = new List<Stream>();
                for (long number = long.Parse(extension); ; number++)
                {
                    var partPath = Path.ChangeExtension(imagePath, number.ToString().PadLeft(extension.Length, '0'));
                    if (!File.Exists(partPath))
                        break;
                    parts.Add(new FileStream(partPath, FileMode.Open, access, share));
                }
                return new DevioProviderFromStream(new CombinedSeekStream(access.HasFlag(FileAccess.Write), parts.ToArray()), true);

            case DevioServiceFactory.ProviderType.LibEwf:
                // 1 is libewf's read access flag.
                return new DevioProviderLibEwf([imagePath], access.HasFlag(FileAccess.Write) ? DevioProviderLibEwf.AccessFlagsWrite : 1);

            default:
                throw new NotSupportedException($"No {providerType} provider is part of this program");
        }
    }

    /// <summary>
    /// Reads what the mount dialog needs to know about an image: size and sector size, whether it
    /// is an optical image, can be written, holds a partition table and a file system.
    /// </summary>
    internal static DiskInfo FromImage(string imagePath, DevioServiceFactory.ProviderType providerType)
    {
        using var provider = OpenProvider(imagePath, providerType, FileAccess.Read);
        using var stream = DevioServiceFactory.OpenImageAsStream(provider, FileAccess.Read);

        var isWritable = DevioServiceFactory.GetSupportedVirtualDiskAccess(providerType, imagePath).Contains(DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal);

        return FromStream(stream, isWritable, provider.Length, provider.SectorSize);
    }

    /// <summary>
    /// The same for an image that is already open as a stream, e.g. one served over TCP.
    /// </summary>
    internal static DiskInfo FromStream(Stream stream, bool isWritable, long length, uint sectorSize)
    {
        var isOptical = CDReader.Detect(stream);

        using var disk = new DiscUtils.Raw.Disk(stream, Ownership.None);
        var partitions = disk.IsPartitioned ? disk.Partitions.Partitions : [];

        var supportsFileSystem = isOptical
            || FileSystemManager.DetectFileSystems(stream).Length > 0
            || partitions.Any(partition => FileSystemManager.DetectFileSystems(partition.Open()).Length > 0);

        return new DiskInfo(isOptical, isWritable, length, sectorSize, disk.IsPartitioned, supportsFileSystem, partitions.Count, null);
    }

    /// <summary>
    /// Opens the image as a disk through the provider that its type selects; the disk owns the
    /// provider.
    /// </summary>
    internal static VirtualDisk OpenVirtualDisk(string imagePath, DevioServiceFactory.ProviderType providerType, FileAccess access)
    {
        var provider = OpenProvider(imagePath, providerType, access);

        return new DiscUtils.Raw.Disk(new Ralverio.ImageMounter.IO.Streams.AligningStream(new Ralverio.ImageMounter.Devio.Client.DevioDirectStream(provider, true), (int)provider.SectorSize, !access.HasFlag(FileAccess.Write), true), Ownership.Dispose);
    }
}
