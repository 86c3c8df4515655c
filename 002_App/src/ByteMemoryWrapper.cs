using System;

internal struct ByteMemoryWrapper
{
    private ReadOnlyMemory<byte> memory;

    public ByteMemoryWrapper(ReadOnlyMemory<byte> memory)
    {
        this.memory = memory;
    }
}
