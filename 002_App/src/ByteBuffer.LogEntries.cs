using System;
using System.Collections.Generic;

/// <summary>Describes the log entry structure of the HvLE log</summary>
internal partial struct ByteBuffer
{
    /// <summary>Enumerates basic dirty blocks in the log entry</summary>
    public IEnumerable<(int BufferOffset, ReadOnlyMemory<byte> Buffer)> LogEntryDirtyBlocks()
    {
        // Layout: a 40-byte header, then one 8-byte (offset, length) pair per dirty block, then
        // the block data back to back. With 3 blocks, data starts at 40 + 24 = 64.
        for (int i = 0, lengthOfBuffers = GetLogEntryDirtyBlocksCount() * sizeof(int) * 2 + 40; i < GetLogEntryDirtyBlocksCount(); ++i)
        {
            var fileOffset = BitConverter.ToInt32(GetLog().Span[(40 + i * 8)..]);
            var blockLength = BitConverter.ToInt32(GetLog().Span[(40 + (i * 8) + 4)..]);
            yield return (fileOffset, GetLog().Slice(lengthOfBuffers, blockLength));
            lengthOfBuffers += blockLength;
        }
    }
}
