using System;
using System.IO;

internal sealed class GuardedStream : Stream
{
    internal CompressionStream Inner;

    private bool disposed;

    public GuardedStream(Stream stream, CompressionLevel level, BlockFactory blockFactory, bool leaveOpen)
    {
        Inner = new CompressionStream(stream, level, blockFactory, CompressionMethod.Zlib, leaveOpen);
    }

    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(GuardedStream));
            }
            return Inner.baseStream.CanRead;
        }
    }

    public override bool CanSeek => false;

    public override bool CanWrite
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(GuardedStream));
            }
            return Inner.baseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(nameof(GuardedStream));
        }
        Inner.Flush();
    }

    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get
        {
            if (Inner.mode == CompressionStream.StreamMode.Writer)
            {
                return Inner.zStream.TotalBytesOut;
            }
            if (Inner.mode == CompressionStream.StreamMode.Reader)
            {
                return Inner.zStream.TotalBytesIn;
            }
            return 0L;
        }
        set => throw new NotSupportedException();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(nameof(GuardedStream));
        }
        return Inner.Read(buffer, offset, count);
    }

    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

    public override void SetLength(long value) => throw new NotSupportedException();

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(nameof(GuardedStream));
        }
        Inner.Write(buffer, offset, count);
    }
}
