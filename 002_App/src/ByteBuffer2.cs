using System;

internal readonly struct ByteBuffer2
{
    readonly ReadOnlyMemory<byte> data;

    public ByteBuffer2(ReadOnlyMemory<byte> buffer)
    {
        data = buffer;
    }
}
