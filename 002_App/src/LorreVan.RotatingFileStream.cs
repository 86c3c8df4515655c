using System;
using System.IO;
using System.Text;

/// <summary>
/// Write-only or read-only stream that compresses or decompresses through an inner compression stream.
/// </summary>
internal sealed partial class WrappedStream : Stream
{
    /// <summary>
    /// Last modification time.
    /// </summary>
    public DateTime? LastModified;

    /// <summary>
    /// Number of header bytes written.
    /// </summary>
    private int headerByteCount;

    /// <summary>
    /// The inner compression stream.
    /// </summary>
    internal CompressionStream innerStream;

    /// <summary>
    /// Set when the stream has been disposed.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Set after the first read.
    /// </summary>
    private bool firstReadDone;

    private string? fileName;

    private string? comment;

    private int crc32;

    public WrappedStream(Stream stream, CompressionLevel level, BlockFactory factory, bool leaveOpen)
    {
        innerStream = new CompressionStream(stream, level, factory, CompressionMethod.GZIP, leaveOpen);
    }

    internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    internal static readonly Encoding TextEncoding = Encoding.GetEncoding(ResourceStrings.tds(114866604));

    /// <inheritdoc cref="Stream.CanRead"/>
    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.tds(114866621));
            }

            return innerStream.baseStream.CanRead;
        }
    }

    /// <inheritdoc cref="Stream.CanSeek"/>
    public override bool CanSeek => false;

    /// <inheritdoc cref="Stream.CanWrite"/>
    public override bool CanWrite
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.tds(114866621));
            }

            return innerStream.baseStream.CanWrite;
        }
    }

    /// <inheritdoc cref="Stream.Flush()"/>
    public override void Flush()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(ResourceStrings.tds(114866621));
        }

        innerStream.Flush();
    }

    /// <inheritdoc cref="Stream.Length"/>
    public override long Length => throw new NotSupportedException();

    /// <inheritdoc cref="Stream.Position"/>
    public override long Position
    {
        get
        {
            if (innerStream.mode == CompressionStream.StreamMode.Writer)
            {
                return innerStream.zStream.vgh + headerByteCount;
            }

            if (innerStream.mode == CompressionStream.StreamMode.Reader)
            {
                return innerStream.zStream.vgd + innerStream.headerSize;
            }

            return 0L;
        }
        set => throw new NotSupportedException();
    }

    /// <inheritdoc cref="Stream.Read(byte[], int, int)"/>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(ResourceStrings.tds(114866621));
        }

        int n = innerStream.Read(buffer, offset, count);

        if (!firstReadDone)
        {
            firstReadDone = true;
            SetFileName(innerStream.fileName);
            SetComment(innerStream.one);
        }

        return n;
    }

    /// <inheritdoc cref="Stream.Seek(long, SeekOrigin)"/>
    public override long Seek(long offset, SeekOrigin origin)
        => throw new NotSupportedException();

    /// <inheritdoc cref="Stream.SetLength(long)"/>
    public override void SetLength(long value)
        => throw new NotSupportedException();

    /// <inheritdoc cref="Stream.Write(byte[], int, int)"/>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(ResourceStrings.tds(114866621));
        }

        if (innerStream.mode == CompressionStream.StreamMode.Undefined)
        {
            if (innerStream.aivq())
            {
                headerByteCount = EmitHeader();
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        innerStream.Write(buffer, offset, count);
    }
}
