using System;

internal sealed class ByteArrayBuffer : ByteBufferBase
{
    private readonly byte[] data;

    public ByteArrayBuffer(byte[] buffer)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(nameof(buffer));
        }
        data = (byte[])buffer.Clone();
    }

    public ByteArrayBuffer(byte[] buffer, int offset, int count)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(nameof(buffer));
        }
        if (offset < 0 || offset > buffer.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(offset));
        }
        if (count < 0 || offset + count > buffer.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(count));
        }
        data = new byte[count];
        Array.Copy(buffer, offset, data, 0, count);
    }
}
