using System;
using System.Collections.Generic;
using System.IO;

namespace Ralverio.ImageMounter.IO.Streams;

/// <summary>
/// Streams laid end to end and read, written and seeked as one. Each part keeps the length it has
/// when it is added. The parts are disposed with this stream.
/// </summary>
public class CombinedSeekStream : Stream
{
    private readonly List<Stream> streams = [];

    /// <summary>
    /// Start of each part in the combined stream, in the order of <see cref="streams"/>.
    /// </summary>
    private readonly List<long> starts = [];

    private readonly bool writable;

    private long length;

    private long position;

    public CombinedSeekStream()
        : this(false)
    {
    }

    public CombinedSeekStream(bool writable, params Stream[] streams)
    {
        this.writable = writable;

        foreach (var stream in streams)
        {
            AddStream(stream);
        }
    }

    public void AddStream(Stream stream)
    {
        ArgumentNullException.ThrowIfNull(stream);

        starts.Add(length);
        streams.Add(stream);
        length += stream.Length;
    }

    public override bool CanRead => true;

    public override bool CanSeek => true;

    public override bool CanWrite => writable;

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

    /// <summary>
    /// Index of the part that holds the byte at <paramref name="at"/>; that byte lies before
    /// <see cref="length"/>.
    /// </summary>
    private int FindPart(long at)
    {
        var index = starts.BinarySearch(at);

        if (index < 0)
        {
            index = ~index - 1;
        }

        // Empty parts share their start with the next part; skip to the one that holds bytes.
        while (at - starts[index] >= streams[index].Length)
        {
            index++;
        }

        return index;
    }

    public override int Read(byte[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

    public override int Read(Span<byte> buffer)
    {
        var total = 0;

        while (buffer.Length > 0 && position < length)
        {
            var index = FindPart(position);
            var part = streams[index];
            var partOffset = position - starts[index];
            var count = (int)Math.Min(buffer.Length, part.Length - partOffset);

            part.Position = partOffset;
            var read = part.Read(buffer[..count]);

            if (read <= 0)
            {
                break;
            }

            position += read;
            total += read;
            buffer = buffer[read..];
        }

        return total;
    }

    public override void Write(byte[] buffer, int offset, int count) => Write(buffer.AsSpan(offset, count));

    /// <summary>
    /// Writes go to the parts they cover. The combined length is fixed, so a write that would pass
    /// its end is refused as a whole.
    /// </summary>
    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (!writable)
        {
            throw new NotSupportedException("Combined stream is read-only");
        }

        if (position + buffer.Length > length)
        {
            throw new IOException("Attempt to write beyond end of combined stream");
        }

        while (buffer.Length > 0)
        {
            var index = FindPart(position);
            var part = streams[index];
            var partOffset = position - starts[index];
            var count = (int)Math.Min(buffer.Length, part.Length - partOffset);

            part.Position = partOffset;
            part.Write(buffer[..count]);

            position += count;
            buffer = buffer[count..];
        }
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

    public override void Flush()
    {
        foreach (var stream in streams)
        {
            stream.Flush();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            foreach (var stream in streams)
            {
                stream.Dispose();
            }

            streams.Clear();
            starts.Clear();
        }

        base.Dispose(disposing);
    }
}
