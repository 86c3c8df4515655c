using System.Threading;
using System.Threading.Tasks;
using DiscUtils;
using DiscUtils.Ntfs;
using DiscUtils.Partitions;
using Ralverio.ImageMounter.IO.Native;

namespace Ralverio.ImageMounter.Devio.Server.Interaction;

/// <summary>
/// File system to create in the one partition of a new disk image.
/// </summary>
public enum InitializeFileSystem
{
    None,
    NTFS
}

/// <summary>
/// Prepares a new, blank virtual disk through DiscUtils.
/// </summary>
public static class DiscUtilsInteraction
{
    /// <summary>
    /// Writes a partition table of the given style with one partition over the whole disk and,
    /// unless <paramref name="fileSystem"/> is None, formats that partition.
    /// </summary>
    public static Task InitializeVirtualDiskAsync(VirtualDisk disk, Geometry geometry, PARTITION_STYLE partitionStyle, InitializeFileSystem fileSystem, string label, CancellationToken cancellationToken) => Task.Run(() =>
    {
        PartitionTable table = partitionStyle == PARTITION_STYLE.GPT
            ? GuidPartitionTable.Initialize(disk, WellKnownPartitionType.WindowsNtfs)
            : BiosPartitionTable.Initialize(disk, WellKnownPartitionType.WindowsNtfs);

        cancellationToken.ThrowIfCancellationRequested();

        if (fileSystem == InitializeFileSystem.NTFS)
        {
            var partition = table.Partitions[0];
            using var stream = partition.Open();
            NtfsFileSystem.Format(stream, label, geometry, partition.FirstSector, partition.SectorCount).Dispose();
        }
    }, cancellationToken);
}
