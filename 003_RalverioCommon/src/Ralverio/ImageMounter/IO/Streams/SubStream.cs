using System;
using System.IO;

namespace Ralverio.ImageMounter.IO.Streams;

/// <summary>
/// A window of a given offset and length in another stream. Several windows may share one base
/// stream: each sets the base position before it reads or writes, and none of them closes it.
/// </summary>
public class SubStream : Stream
{
    private readonly long offset;

    private readonly long length;

    private long position;

    public SubStream(Stream baseStream, long offset, long length)
    {
        ArgumentNullException.ThrowIfNull(baseStream);
        ArgumentOutOfRangeException.ThrowIfNegative(offset);
        ArgumentOutOfRangeException.ThrowIfNegative(length);

        BaseStream = baseStream;
        this.offset = offset;
        this.length = length;
    }

    public Stream BaseStream { get; }

    public override bool CanRead => BaseStream.CanRead;

    public override bool CanSeek => true;

    public override bool CanWrite => BaseStream.CanWrite;

    public override long Length => length;

    public override long Position
    {
        get => position;
        set
        {
            ArgumentOutOfRangeException.ThrowIfNegative(value);
            position = value;
        }
    }

    public override int Read(byte[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

    /// <summary>
    /// Reads end at the window's end, whatever the base stream holds after it.
    /// </summary>
    public override int Read(Span<byte> buffer)
    {
        if (position >= length)
        {
            return 0;
        }

        if (buffer.Length > length - position)
        {
            buffer = buffer[..(int)(length - position)];
        }

        BaseStream.Position = offset + position;
        var read = BaseStream.Read(buffer);
        position += read;
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count) => Write(buffer.AsSpan(offset, count));

    /// <summary>
    /// A write that would pass the window's end is refused as a whole.
    /// </summary>
    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (position + buffer.Length > length)
        {
            throw new IOException("Attempt to write beyond end of sub stream");
        }

        BaseStream.Position = offset + position;
        BaseStream.Write(buffer);
        position += buffer.Length;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        Position = origin switch
        {
            SeekOrigin.Begin => offset,
            SeekOrigin.Current => position + offset,
            SeekOrigin.End => length + offset,
            _ => throw new ArgumentOutOfRangeException(nameof(origin))
        };

        return position;
    }

    public override void SetLength(long value) => throw new NotSupportedException();

    public override void Flush() => BaseStream.Flush();
}
