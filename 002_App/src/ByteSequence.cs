using System;

internal readonly struct ByteSequence
{

    private readonly ReadOnlyMemory<byte> Bytes;

    public ByteSequence(ReadOnlyMemory<byte>  Bytes)
    {
        this.Bytes = Bytes;
    }
}
