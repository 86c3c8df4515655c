/*
 * Walks a volume stream's shadow-copy structures, which are chains of 16 KiB blocks where each
 * block names the next through NextBlockOffset and offset 0 ends the chain. EnumerateFileEntries
 * finds the catalog through the volume header and pairs catalog entries into stores. The other
 * enumerators take such a store and follow one of the chains whose start offset it records. Each
 * walk keeps its own visited set, so a chain that loops back ends instead of cycling.
 * MergeOverlays works only on extents and folds neighbouring overlay extents for the same data
 * into one.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal static partial class SharedResources
{
    /// <summary>
    /// Every chained block is read as exactly this many bytes. Since it is a power of two,
    /// EnumerateBlockOffsets also uses it as a mask to round offsets down to a block start.
    /// </summary>
    private const int BlockSize = 16384;

    /// <summary>
    /// The shadow-copy volume header sits at this offset of an NTFS volume.
    /// </summary>
    private const long VolumeHeaderOffset = 0x1E00;

    /// <summary>
    /// Reads the shadow-copy catalog of a volume and yields its stores in catalog order. A volume
    /// without a volume header, or with an empty catalog, yields nothing.
    /// </summary>
    public static IEnumerable<FileEntry> EnumerateFileEntries(Stream stream)
    {
        // One array serves every catalog block. MemoryMarshal.Read copies each entry out before
        // the next block overwrites it.
        var buffer = new byte[BlockSize];

        stream.Position = VolumeHeaderOffset;
        // With throwOnEndOfStream false, a stream too short to hold the header returns a short
        // count instead of throwing, so the method yields nothing.
        if (stream.ReadAtLeast(buffer, VssRecordHeader.GetSize(), false) < VssRecordHeader.GetSize())
        {
            yield break;
        }

        var volumeHeader = MemoryMarshal.Read<VolumeSnapshotHeader>(buffer);
        if (volumeHeader.RecordType != RecordKind.VolumeHeader)
        {
            yield break;
        }

        // Offset 0 ends the catalog. If a NextBlockOffset points back to a block already read, Add
        // returns false and the loop stops.
        var visited = new HashSet<long>();
        var offset = volumeHeader.CatalogOffset;
        // Holds the latest type 2 entry until its type 3 partner arrives. It is declared outside
        // the block loop, so a pair split across two catalog blocks still matches.
        Context? info = null;

        while (offset != 0 && visited.Add(offset))
        {
            stream.Position = offset;
            if (stream.ReadAtLeast(buffer, BlockSize, false) < BlockSize)
            {
                yield break;
            }

            // 128-byte entries follow the block header. A store is a type 2 entry (volume size,
            // creation time) followed by a type 3 entry (the offsets of its chains).
            for (var position = VssRecordHeader.GetSize(); position < BlockSize; position += 128)
            {
                // The entry span runs to the end of the buffer, and its first eight bytes are read
                // as the entry type. Types other than 2 and 3 are skipped.
                var entry = buffer.AsSpan(position);
                switch (MemoryMarshal.Read<long>(entry))
                {
                    case 2:
                        info = MemoryMarshal.Read<Context>(entry);
                        break;

                    // A type 3 entry with no pending type 2 matches no case and is ignored. A
                    // second type 2 before any type 3 replaces the first.
                    case 3 when info.HasValue:
                        var store = MemoryMarshal.Read<StoreRecord>(entry);
                        var snapshot = default(ShadowStoreRecord);
                        // A store whose header offset is 0 is still yielded, paired with a default
                        // ShadowStoreRecord.
                        if (store.StoreHeaderOffset != 0)
                        {
                            var header = new byte[BlockSize];
                            stream.Position = store.StoreHeaderOffset;
                            stream.ReadAtLeast(header, header.Length, false);
                            snapshot = MemoryMarshal.Read<ShadowStoreRecord>(header);
                        }

                        yield return new FileEntry((store.StoreHeaderOffset, info.Value.VolumeSize), info.Value, store, snapshot);
                        // Clearing info means each later type 3 entry needs its own type 2 entry
                        // first.
                        info = null;
                        break;
                }
            }

            // This is read only after all entries are processed, because the next loop pass
            // overwrites the buffer.
            offset = MemoryMarshal.Read<VssRecordHeader>(buffer).NextBlockOffset;
        }
    }

    /// <summary>
    /// Yields each block of the block range list chain. The walk ends at offset 0, at a revisited
    /// offset, on a short read, or at a block whose header is not StoreBlockRangesList. Each
    /// yielded block wraps the same rented buffer, so its contents are valid only until the caller
    /// advances. The buffer goes back to the pool when the enumeration finishes or is disposed.
    /// </summary>
    public static IEnumerable<ByteBuffer2> EnumerateBlockRangeLists(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StoreBlockRangeListOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                stream.Position = offset;

                // A rented array may be longer than asked for, so both the read and the slice are
                // bounded to BlockSize. Stream.Read can return fewer bytes than requested, and any
                // short read ends the chain.
                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var block = new ByteBuffer2(buffer.AsMemory(0, BlockSize));

                if (block.GetHeader().RecordType != RecordKind.StoreBlockRangesList)
                {
                    yield break;
                }

                yield return block;

                offset = block.GetHeader().NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    /// <summary>
    /// Same walk as EnumerateBlockRangeLists over the block list chain, but with no record-type
    /// check. Every fully read block is yielded, and all of them share the rented buffer.
    /// </summary>
    public static IEnumerable<ByteSegment> EnumerateBlockLists(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StoreBlockListOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var block = new ByteSegment(buffer.AsMemory(0, BlockSize));

                yield return block;

                offset = block.GetHeader().NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    /// <summary>
    /// Only consecutive extents with equal original and store offsets are merged, so the caller
    /// must supply them in that order. Extents that do not merge pass through unchanged, in input
    /// order.
    /// </summary>
    public static IEnumerable<DiskExtent2> MergeOverlays(IEnumerable<DiskExtent2> extents)
    {
        DiskExtent2? pending = null;

        foreach (var extent in extents)
        {
            // An overlay with relative offset 1 is held in pending. Further such overlays for the
            // same original and store offset OR their bitmaps into it, and the newest one supplies
            // the relative offset and flags.
            if (extent.GetRelativeOffset() == 1 && extent.GetKind() == ExtentKind.Overlay)
            {
                if (pending.HasValue
                    && pending.Value.GetOriginalOffset() == extent.GetOriginalOffset()
                    && pending.Value.GetStoreOffset() == extent.GetStoreOffset())
                {
                    pending = new DiskExtent2(extent.GetOriginalOffset(),
                                              extent.GetRelativeOffset(),
                                              extent.GetStoreOffset(),
                                              extent.GetFlags(),
                                              pending.Value.GetBitmap() | extent.GetBitmap());

                    continue;
                }

                if (pending.HasValue)
                {
                    yield return pending.Value;
                }

                pending = extent;

                continue;
            }

            // An overlay with a different relative offset that matches pending closes the group.
            // The bitmaps are combined, the result is emitted and pending is cleared.
            if (pending.HasValue
                && pending.Value.GetOriginalOffset() == extent.GetOriginalOffset()
                && pending.Value.GetStoreOffset() == extent.GetStoreOffset()
                && extent.GetKind() == ExtentKind.Overlay)
            {
                var merged = new DiskExtent2(extent.GetOriginalOffset(),
                                             extent.GetRelativeOffset(),
                                             extent.GetStoreOffset(),
                                             extent.GetFlags(),
                                             pending.Value.GetBitmap() | extent.GetBitmap());

                // Example: pending bitmap 0x0000FFFF combined with 0xFFFF0000 gives 0xFFFFFFFF.
                // With all 32 bits set, the result is rebuilt with default flags and bitmap 0.
                if (merged.GetBitmap() == uint.MaxValue)
                {
                    merged = new DiskExtent2(extent.GetOriginalOffset(),
                                             extent.GetRelativeOffset(),
                                             extent.GetStoreOffset(),
                                             default,
                                             0u);
                }

                yield return merged;

                pending = null;

                continue;
            }

            // Any other extent first flushes pending, so output order follows input order.
            if (pending.HasValue)
            {
                yield return pending.Value;

                pending = null;
            }

            yield return extent;
        }

        // Without this, an overlay held at the end of the input would never be emitted.
        if (pending.HasValue)
        {
            yield return pending.Value;
        }
    }

    /// <summary>
    /// Walks the store header chain. Each block holds a ShadowStoreRecord, then two UTF-16 strings,
    /// each prefixed by a ushort byte count. The block offset, the record copy and the decoded
    /// strings are yielded together, so a yielded value does not depend on the shared buffer.
    /// </summary>
    public static IEnumerable<LookupKey2> EnumerateHeaders(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StoreHeaderOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var record = MemoryMarshal.Read<ShadowStoreRecord>(buffer);

                var position = ShadowStoreRecord.GetSize();

                // Any failed bounds check ends the whole chain, not just the current block.
                if (position + 2 > BlockSize)
                {
                    yield break;
                }

                var length = MemoryMarshal.Read<ushort>(buffer.AsSpan(position));
                position += 2;

                // Covers the first string plus the two-byte length of the second before reading
                // it. With record size S and first length 20, this needs S + 2 + 20 + 2 ≤ 16384.
                if (position + length + 2 > BlockSize)
                {
                    yield break;
                }

                var operatingMachine = Encoding.Unicode.GetString(buffer, position, length);
                position += length;

                length = MemoryMarshal.Read<ushort>(buffer.AsSpan(position));
                position += 2;

                if (position + length > BlockSize)
                {
                    yield break;
                }

                var serviceMachine = Encoding.Unicode.GetString(buffer, position, length);

                yield return new LookupKey2(offset, record, operatingMachine, serviceMachine);

                offset = record.NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    /// <summary>
    /// Yields the payload after the header of each block in the previous-bitmap chain. There is no
    /// record-type check, and each payload shares the rented buffer, so it is valid only until the
    /// caller advances.
    /// </summary>
    public static IEnumerable<ReadOnlyMemory<byte>> EnumeratePreviousBitmaps(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StorePreviousBitmapOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var header = MemoryMarshal.Read<VssRecordHeader>(buffer);

                yield return buffer.AsMemory(VssRecordHeader.GetSize());

                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    /// <summary>
    /// Same walk as EnumeratePreviousBitmaps, starting from StoreCurrentBitmapOffset.
    /// </summary>
    public static IEnumerable<ReadOnlyMemory<byte>> EnumerateCurrentBitmaps(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StoreCurrentBitmapOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var header = MemoryMarshal.Read<VssRecordHeader>(buffer);

                yield return buffer.AsMemory(VssRecordHeader.GetSize());

                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    /// <summary>
    /// Lists the 16 KiB block starts a store occupies. It walks five chains in order: header, block
    /// list, block range list, current bitmap, previous bitmap. Example: 0x4A010 &amp; ~0x3FFF
    /// gives 0x48000.
    /// </summary>
    public static IEnumerable<long> EnumerateBlockOffsets(IStoreRecord2 store, Stream stream)
    {
        var buffer = ArrayPool<byte>.Shared.Rent(BlockSize);

        try
        {
            var visited = new HashSet<long>();
            var offset = store.StoreHeaderOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                // The offset is yielded before its block is read, so an offset whose read then
                // fails is still listed. That failure stops all remaining chains, not just this
                // one.
                yield return offset & ~(long)(BlockSize - 1);

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var record = MemoryMarshal.Read<ShadowStoreRecord>(buffer.AsSpan(0, BlockSize));

                offset = record.NextBlockOffset;
            }

            // Because visited is cleared per chain, an offset found in two chains is yielded once
            // for each. A cycle in any chain still ends the whole enumeration.
            visited.Clear();
            offset = store.StoreBlockListOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                yield return offset & ~(long)(BlockSize - 1);

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var block = new ByteSegment(buffer.AsMemory(0, BlockSize));

                offset = block.GetHeader().NextBlockOffset;
            }

            visited.Clear();
            offset = store.StoreBlockRangeListOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                yield return offset & ~(long)(BlockSize - 1);

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var block = new ByteBuffer2(buffer.AsMemory(0, BlockSize));

                offset = block.GetHeader().NextBlockOffset;
            }

            visited.Clear();
            offset = store.StoreCurrentBitmapOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                yield return offset & ~(long)(BlockSize - 1);

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var header = MemoryMarshal.Read<VssRecordHeader>(buffer.AsSpan(0, BlockSize));

                offset = header.NextBlockOffset;
            }

            visited.Clear();
            offset = store.StorePreviousBitmapOffset;

            while (offset != 0)
            {
                if (!visited.Add(offset))
                {
                    yield break;
                }

                yield return offset & ~(long)(BlockSize - 1);

                stream.Position = offset;

                if (stream.Read(buffer, 0, BlockSize) < BlockSize)
                {
                    yield break;
                }

                var header = MemoryMarshal.Read<VssRecordHeader>(buffer.AsSpan(0, BlockSize));

                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }
}
