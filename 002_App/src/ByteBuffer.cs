using System;

internal struct ByteBuffer
{
    private ReadOnlyMemory<byte> buffer;

    public ByteBuffer(ReadOnlyMemory<byte> buffer)
    {
        this.buffer = buffer;
    }
}
