/*
 * Walks linked chains of fixed 16384-byte records in a stream, each chain starting at an offset
 * stored on an IStoreRecord2 and continuing through the NextBlockOffset in every record's header
 * until that offset is zero. Each reader rents one pooled buffer, rereads it for every record, and
 * returns it to the pool when enumeration ends or is disposed. Items wrapping that buffer are
 * overwritten by the next read, so callers must finish with each item before advancing.
 * GetBlockOffsets covers all five chains at once, while MergeOverlays combines extents that
 * describe the same stored location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Devices;

static internal class StoreReader
{
    /// <summary>
    /// Yields each range-list record in the chain, ending early on a short read or on a record
    /// whose header type is not StoreBlockRangesList.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<ByteBuffer2> GetBlockRangeLists(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StoreBlockRangeListOffset;
            while (offset != 0)
            {
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                // The wrapper shares the pooled buffer, so it is valid only until the loop reads
                // the next record.
                var rangeList = new ByteBuffer2(buffer.AsMemory(0, 16384));
                if (rangeList.GetHeader().RecordType != RecordKind.StoreBlockRangesList)
                    yield break;
                yield return rangeList;
                offset = rangeList.GetHeader().NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }

    /// <summary>
    /// Same chain walk as GetBlockRangeLists, but without any record-type check, so any full
    /// 16384-byte read is yielded.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<ByteSegment> GetBlockLists(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StoreBlockListOffset;
            while (offset != 0)
            {
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                var blockList = new ByteSegment(buffer.AsMemory(0, 16384));
                yield return blockList;
                offset = blockList.GetHeader().NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }

    /// <summary>
    /// Combines overlay extents that share an original offset and store offset by ORing their
    /// bitmaps. Only overlays with relative offset 1 are held in pending, and each one is emitted
    /// when a non-matching extent arrives or at the end. Extents that match no pending value pass
    /// through unchanged and in order.
    /// </summary>
    internal static IEnumerable<DiskExtent2> MergeOverlays(this IEnumerable<DiskExtent2> extents)
    {
        DiskExtent2? pending = null;

        foreach (var extent in extents)
        {
            // A second matching overlay with relative offset 1 merges into pending and stays held,
            // so a run of such records collapses into one extent.
            if (extent.GetRelativeOffset() == 1 &&
                extent.GetKind() == ExtentKind.Overlay)
            {
                if (pending.HasValue &&
                    pending.Value.GetOriginalOffset() == extent.GetOriginalOffset() &&
                    pending.Value.GetStoreOffset() == extent.GetStoreOffset())
                {
                    pending = new DiskExtent2(
                        extent.GetOriginalOffset(),
                        extent.GetRelativeOffset(),
                        extent.GetStoreOffset(),
                        extent.GetFlags(),
                        pending.Value.GetBitmap() | extent.GetBitmap());

                    continue;
                }

                // A different overlay replaces pending, so the earlier one is flushed first to
                // keep the output order.
                if (pending.HasValue)
                {
                    yield return pending.Value;
                }

                pending = extent;

                continue;
            }

            DiskExtent2 merged;
            // An overlay with another relative offset that matches pending closes the pair: it
            // takes its own offsets and flags and gets the combined bitmap.
            if (pending.HasValue &&
                pending.Value.GetOriginalOffset() == extent.GetOriginalOffset() &&
                pending.Value.GetStoreOffset() == extent.GetStoreOffset() &&
                extent.GetKind() == ExtentKind.Overlay)
            {
                merged = new DiskExtent2(
                    extent.GetOriginalOffset(),
                    extent.GetRelativeOffset(),
                    extent.GetStoreOffset(),
                    extent.GetFlags(),
                    pending.Value.GetBitmap() | extent.GetBitmap());

                // A full bitmap drops flags and bitmap to zero. For example, pending 0x0000FFFF
                // ORed with 0xFFFF0000 gives uint.MaxValue, so the result is emitted with flags 0
                // and bitmap 0.
                if (merged.GetBitmap() == uint.MaxValue)
                    merged = new DiskExtent2(extent.GetOriginalOffset(), extent.GetRelativeOffset(), extent.GetStoreOffset(), 0, 0);

                yield return merged;
                pending = null;

                continue;
            }
            else if (pending.HasValue)
            {
                yield return pending.Value;
                pending = null;
            }

            yield return extent;
        }

        // Flushes a held overlay that no later extent matched.
        if (pending.HasValue)
        {
            yield return pending.Value;
        }
    }

    /// <summary>
    /// Reads each header-chain record as a ShadowStoreRecord followed by two names, each stored as
    /// a ushort byte count and then that many bytes of UTF-16 text.
    /// </summary>
    public static IEnumerable<LookupKey2> GetNamedEntries(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StoreHeaderOffset;
            while (offset != 0)
            {
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                var header = MemoryMarshal.Read<ShadowStoreRecord>(buffer);
                // The names begin directly after the fixed-size record. The lengths are byte
                // counts, not character counts, as passed to GetString.
                var position = ShadowStoreRecord.GetSize();
                var length = MemoryMarshal.Read<ushort>(buffer.AsSpan(position));
                position += 2;
                var firstName = Encoding.Unicode.GetString(buffer, position, length);
                position += length;
                length = MemoryMarshal.Read<ushort>(buffer.AsSpan(position));
                position += 2;
                var secondName = Encoding.Unicode.GetString(buffer, position, length);
                // The header is read out by value and both strings are newly decoded, so these
                // values do not refer to the pooled buffer.
                yield return new LookupKey2(offset, header, firstName, secondName);
                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }

    /// <summary>
    /// Yields the data that follows the header in each previous-bitmap record. The slice runs to
    /// the end of the rented array and is overwritten on the next iteration.
    /// </summary>
    public static IEnumerable<ReadOnlyMemory<byte>> GetPreviousBitmaps(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StorePreviousBitmapOffset;
            while (offset != 0)
            {
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                var header = MemoryMarshal.Read<VssRecordHeader>(buffer);
                yield return buffer.AsMemory(VssRecordHeader.GetSize());
                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }

    /// <summary>
    /// Mirrors GetPreviousBitmaps for the current-bitmap chain.
    /// </summary>
    public static IEnumerable<ReadOnlyMemory<byte>> GetCurrentBitmaps(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StoreCurrentBitmapOffset;
            while (offset != 0)
            {
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                var header = MemoryMarshal.Read<VssRecordHeader>(buffer);
                yield return buffer.AsMemory(VssRecordHeader.GetSize());
                offset = header.NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }

    /// <summary>
    /// Lists the 16384-aligned start of every record in all five chains, in this order: header,
    /// block list, block range list, current bitmap, previous bitmap.
    /// </summary>
    public static IEnumerable<long> GetBlockOffsets(this IStoreRecord2 entry, Stream stream)
    {
        var buffer = System.Buffers.ArrayPool<byte>.Shared.Rent(16384);
        try
        {
            var offset = entry.StoreHeaderOffset;
            while (offset != 0)
            {
                // Masking rounds down to a 16384 boundary, so 16400 yields 16384. The offset is
                // yielded before the read, so it appears even if that read comes up short.
                yield return offset & ~16383L;
                stream.Position = offset;
                // A short read here ends the entire enumeration, not just this chain, so no later
                // chains are visited.
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                offset = MemoryMarshal.Read<ShadowStoreRecord>(buffer.AsSpan(0, 16384)).NextBlockOffset;
            }

            offset = entry.StoreBlockListOffset;
            while (offset != 0)
            {
                yield return offset & ~16383L;
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                offset = new ByteSegment(buffer.AsMemory(0, 16384)).GetHeader().NextBlockOffset;
            }

            offset = entry.StoreBlockRangeListOffset;
            while (offset != 0)
            {
                yield return offset & ~16383L;
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                // Unlike GetBlockRangeLists, this loop does not check the record type before
                // following the link.
                offset = new ByteBuffer2(buffer.AsMemory(0, 16384)).GetHeader().NextBlockOffset;
            }

            offset = entry.StoreCurrentBitmapOffset;
            while (offset != 0)
            {
                yield return offset & ~16383L;
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                offset = MemoryMarshal.Read<VssRecordHeader>(buffer.AsSpan(0, 16384)).NextBlockOffset;
            }

            offset = entry.StorePreviousBitmapOffset;
            while (offset != 0)
            {
                yield return offset & ~16383L;
                stream.Position = offset;
                if (stream.Read(buffer, 0, 16384) < 16384)
                    yield break;
                offset = MemoryMarshal.Read<VssRecordHeader>(buffer.AsSpan(0, 16384)).NextBlockOffset;
            }
        }
        finally
        {
            System.Buffers.ArrayPool<byte>.Shared.Return(buffer, false);
        }
    }
}
