/*
 * Reads the memory past a leading header as back-to-back fixed-size extent records, lazily
 * yielding each one that is neither all-default nor marked NotUsed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal readonly partial struct RecordSequence
{
    public IEnumerable<ExtentRecord> GetRecords()
    {
        var index = BlockListHeader.GetSize();
        // The bound stops the loop before any trailing bytes too short for a whole record.
        while (index <= memory.Length - ExtentRecord.GetSize())
        {
            var record = MemoryMarshal.Read<ExtentRecord>(memory.Span.Slice(index));
            if (record != default(ExtentRecord) && record.GetKind() != ExtentKind.NotUsed)
            {
                yield return record;
            }
            index += ExtentRecord.GetSize();
        }
    }
}
