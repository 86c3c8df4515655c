using System;

internal partial struct ByteBuffer
{
    private ReadOnlyMemory<byte> buffer;

    public ByteBuffer(ReadOnlyMemory<byte> buffer)
    {
        this.buffer = buffer;
    }

    public ReadOnlyMemory<byte> GetLog() => buffer;

    /// <summary>The dirty page count, at offset 20 of the 40-byte log entry header.</summary>
    public int GetLogEntryDirtyBlocksCount() => BitConverter.ToInt32(buffer.Span[20..]);
}
