using System.Collections.Generic;
using System.Runtime.InteropServices;

internal readonly partial struct ByteSegment
{
    public IEnumerable<DiskExtent2> GetExtents()
    {
        // Stops before a trailing run shorter than one record, so no partial record is read.
        for (var offset = Context.GetStartOffset(); offset <= bytes.Length - DiskExtent2.GetSize(); offset += DiskExtent2.GetSize())
        {
            var extent = MemoryMarshal.Read<DiskExtent2>(bytes.Span.Slice(offset));

            if (extent != default(DiskExtent2) && extent.GetKind() != ExtentKind.NotUsed)
            {
                yield return extent;
            }
        }
    }
}
