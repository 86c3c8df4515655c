/*
 * Reads a fixed-size record header from the start of a byte buffer, then the fixed-size disk
 * extents packed after it, skipping all-zero entries and entries of kind NotUsed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal readonly partial struct ByteSegment
{
    private readonly System.ReadOnlyMemory<byte> bytes;

    public ByteSegment(System.ReadOnlyMemory<byte> bytes)
    {
        this.bytes = bytes;
    }

    public VssRecordHeader GetHeader() => MemoryMarshal.Read<VssRecordHeader>(bytes.Span);

    public IEnumerable<DiskExtent2> GetExtents()
    {
        // The loop stops once fewer bytes than one extent remain, so a trailing partial entry is
        // ignored.
        for (var offset = VssRecordHeader.GetSize(); offset <= bytes.Length - DiskExtent2.GetSize(); offset += DiskExtent2.GetSize())
        {
            var extent = MemoryMarshal.Read<DiskExtent2>(bytes.Span.Slice(offset));

            if (extent != default(DiskExtent2) && extent.GetKind() != ExtentKind.NotUsed)
            {
                yield return extent;
            }
        }
    }
}
