/*
 * Scans the data for nonzero LongTriple entries laid back to back after a VssRecordHeader,
 * yielding each one and skipping all-zero slots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>Helps with recognizing record headers</summary>
internal readonly partial struct ByteBuffer2
{
    /// <summary>Enumerates non-empty records in the data</summary>
    public IEnumerable<LongTriple> EnumerateHeaders()
    {
        // The bound stops before a partial trailing entry.
        for (int i = VssRecordHeader.GetSize(); i <= data.Length - LongTriple.GetSize(); i += LongTriple.GetSize())
        {
            var record = MemoryMarshal.Read<LongTriple>(data.Span[i..]);
            if (record != default(LongTriple))
                yield return record;
        }
    }
}
