using System;
using System.Runtime.InteropServices;

internal readonly partial struct ByteBuffer2
{
    readonly ReadOnlyMemory<byte> data;

    public ByteBuffer2(ReadOnlyMemory<byte> buffer)
    {
        data = buffer;
    }

    public VssRecordHeader GetHeader() => MemoryMarshal.Read<VssRecordHeader>(data.Span);
}
