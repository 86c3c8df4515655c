using System;
using System.IO;

internal sealed partial class TransformingStream : Stream
{
    private readonly int key;

    public TransformingStream(Stream baseStream, int key)
    {
        BaseStream = baseStream;
        this.key = key;
    }

    private Stream BaseStream { get; set; }

    public override bool CanRead => BaseStream.CanRead;

    public override bool CanSeek => BaseStream.CanSeek;

    public override bool CanWrite => BaseStream.CanWrite;

    public override void Flush() => BaseStream.Flush();

    public override long Length => BaseStream.Length;

    public override long Position
    {
        get => BaseStream.Position;
        set => BaseStream.Position = value;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        var transformed = new byte[count];
        Buffer.BlockCopy(buffer, offset, transformed, 0, count);

        var startPosition = Position;

        for (var i = 0; i < count; i++)
        {
            transformed[i] = TransformByte(transformed[i], startPosition + i);
        }

        BaseStream.Write(transformed, 0, count);
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        var startPosition = Position;
        var raw = new byte[count];
        var bytesRead = BaseStream.Read(raw, 0, count);

        for (var i = 0; i < bytesRead; i++)
        {
            buffer[offset + i] = TransformByte(raw[i], startPosition + i);
        }

        return bytesRead;
    }

    public override long Seek(long offset, SeekOrigin origin) => BaseStream.Seek(offset, origin);

    public override void SetLength(long value) => BaseStream.SetLength(value);
}
