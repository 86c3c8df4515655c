using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using DiscUtils.Streams;

namespace Ralverio.ImageMounter.IO.Streams;

/// <summary>
/// Passes reads and writes at any position and length to a stream that only takes whole blocks of
/// a given alignment: the blocks around an unaligned request are read whole, and a write puts the
/// untouched bytes of its first and last blocks back as they were.
/// </summary>
public class AligningStream : SparseStream
{
    private readonly int alignment;

    private readonly bool forceReadOnly;

    private readonly bool ownsStream;

    private long position;

    public AligningStream(Stream wrappedStream, int alignment, bool forceReadOnly, bool ownsStream)
    {
        ArgumentNullException.ThrowIfNull(wrappedStream);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(alignment);

        WrappedStream = wrappedStream;
        this.alignment = alignment;
        this.forceReadOnly = forceReadOnly;
        this.ownsStream = ownsStream;
    }

    public Stream WrappedStream { get; }

    public override bool CanRead => WrappedStream.CanRead;

    public override bool CanSeek => true;

    public override bool CanWrite => !forceReadOnly && WrappedStream.CanWrite;

    public override long Length => WrappedStream.Length;

    public override long Position
    {
        get => position;
        set
        {
            ArgumentOutOfRangeException.ThrowIfNegative(value);
            position = value;
        }
    }

    public override IEnumerable<StreamExtent> Extents => WrappedStream is SparseStream sparse
        ? sparse.Extents
        : [new StreamExtent(0, Length)];

    private bool IsAligned(long value) => value % alignment == 0;

    public override int Read(byte[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

    public override int Read(Span<byte> buffer)
    {
        var length = Length;

        if (position >= length || buffer.IsEmpty)
        {
            return 0;
        }

        if (buffer.Length > length - position)
        {
            buffer = buffer[..(int)(length - position)];
        }

        if (IsAligned(position) && IsAligned(buffer.Length))
        {
            WrappedStream.Position = position;
            var read = WrappedStream.Read(buffer);
            position += read;
            return read;
        }

        var start = position - position % alignment;
        var headLength = (int)(position - start);
        var blocksLength = (headLength + buffer.Length + alignment - 1) / alignment * alignment;
        var blocks = ArrayPool<byte>.Shared.Rent(blocksLength);

        try
        {
            WrappedStream.Position = start;
            var available = ReadBlocks(blocks.AsSpan(0, blocksLength)) - headLength;

            if (available <= 0)
            {
                return 0;
            }

            var count = Math.Min(available, buffer.Length);
            blocks.AsSpan(headLength, count).CopyTo(buffer);
            position += count;
            return count;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(blocks);
        }
    }

    /// <summary>
    /// Fills the buffer from the wrapped stream's current position, short only at its end.
    /// </summary>
    private int ReadBlocks(Span<byte> blocks)
    {
        var total = 0;

        while (total < blocks.Length)
        {
            var read = WrappedStream.Read(blocks[total..]);

            if (read <= 0)
            {
                break;
            }

            total += read;
        }

        return total;
    }

    public override void Write(byte[] buffer, int offset, int count) => Write(buffer.AsSpan(offset, count));

    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (!CanWrite)
        {
            throw new NotSupportedException("Stream is read-only");
        }

        if (buffer.IsEmpty)
        {
            return;
        }

        if (IsAligned(position) && IsAligned(buffer.Length))
        {
            WrappedStream.Position = position;
            WrappedStream.Write(buffer);
            position += buffer.Length;
            return;
        }

        var start = position - position % alignment;
        var headLength = (int)(position - start);
        var blocksLength = (headLength + buffer.Length + alignment - 1) / alignment * alignment;
        var blocks = ArrayPool<byte>.Shared.Rent(blocksLength);

        try
        {
            var span = blocks.AsSpan(0, blocksLength);
            span.Clear();

            // The first and last blocks are the only ones that keep bytes of their own.
            WrappedStream.Position = start;
            ReadBlocks(span[..alignment]);

            if (blocksLength > alignment)
            {
                WrappedStream.Position = start + blocksLength - alignment;
                ReadBlocks(span[^alignment..]);
            }

            buffer.CopyTo(span[headLength..]);

            WrappedStream.Position = start;
            WrappedStream.Write(span);
            position += buffer.Length;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(blocks);
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        Position = origin switch
        {
            SeekOrigin.Begin => offset,
            SeekOrigin.Current => position + offset,
            SeekOrigin.End => Length + offset,
            _ => throw new ArgumentOutOfRangeException(nameof(origin))
        };

        return position;
    }

    public override void SetLength(long value) => WrappedStream.SetLength(value);

    public override void Flush() => WrappedStream.Flush();

    protected override void Dispose(bool disposing)
    {
        if (disposing && ownsStream)
        {
            WrappedStream.Dispose();
        }

        base.Dispose(disposing);
    }
}
