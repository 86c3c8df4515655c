using System;
using System.IO;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;

namespace Ralverio.ImageMounter.Devio.Client;

/// <summary>
/// A devio provider read and written in this process as a stream, with no service or driver in
/// between. Requests go to the provider as they come; wrap it in an aligning stream where the
/// provider needs whole sectors.
/// </summary>
public class DevioDirectStream : Stream
{
    private readonly bool ownsProvider;

    private long position;

    public DevioDirectStream(IDevioProvider provider, bool ownsProvider)
    {
        ArgumentNullException.ThrowIfNull(provider);
        Provider = provider;
        this.ownsProvider = ownsProvider;
    }

    public IDevioProvider Provider { get; }

    public override bool CanRead => true;

    public override bool CanSeek => true;

    public override bool CanWrite => Provider.CanWrite;

    public override long Length => Provider.Length;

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

    public override int Read(Span<byte> buffer)
    {
        var length = Length;

        if (position >= length)
        {
            return 0;
        }

        if (buffer.Length > length - position)
        {
            buffer = buffer[..(int)(length - position)];
        }

        var read = Provider.Read(buffer, position);
        position += read;
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count) => Write(buffer.AsSpan(offset, count));

    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (!CanWrite)
        {
            throw new NotSupportedException("Devio provider is read-only");
        }

        var written = Provider.Write(buffer, position);

        if (written != buffer.Length)
        {
            throw new IOException($"Devio provider wrote {written} of {buffer.Length} bytes at position {position}");
        }

        position += written;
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

    public override void SetLength(long value) => throw new NotSupportedException();

    public override void Flush()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && ownsProvider)
        {
            Provider.Dispose();
        }

        base.Dispose(disposing);
    }
}
