// Plain stand-in for the VHDX part of DiscUtils (namespace DiscUtils.Vhdx), which no served
// package holds: the types and members the program calls, with no VHDX implementation.
// Creating a VHDX image fails with NotSupportedException.
using DiscUtils.Streams;

namespace DiscUtils.Vhdx;

public abstract class Disk : VirtualDisk
{
    public static Task<Disk> InitializeFixedAsync(Stream stream, Ownership ownsStream, long capacity, Geometry geometry, CancellationToken cancellationToken)
        => Task.FromException<Disk>(NotSupported());

    public static Disk InitializeDifferencing(string path, string parentPath) => throw NotSupported();

    private static NotSupportedException NotSupported() => new("VHDX images are not supported in this build.");
}

public abstract class DiskImageFile : VirtualDiskLayer
{
    public abstract Guid UniqueId { get; set; }
}

/// <summary>The content of a dynamic VHDX, read in chunks of blocks.</summary>
public abstract class ContentStream : SparseStream
{
    public abstract long ChunkSize { get; }

    public abstract Chunk GetChunk(long position, out int chunk, out int block, out int sector);
}

public abstract class Chunk
{
    public abstract int BlocksPerChunk { get; }

    /// <summary>File position of a block of the chunk, 0 for an unallocated block.</summary>
    public abstract long GetBlockPosition(int block);
}
