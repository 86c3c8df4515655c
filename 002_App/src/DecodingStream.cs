using System;
using System.IO;

internal sealed partial class DecodingStream : Stream
{
    private Stream baseStream;
    private InflateState inflater;
    private readonly byte[] inputBuffer;

    internal DecodingStream(Stream stream, long uncompressedSize = -1L)
    {
        if (stream == null)
            throw new ArgumentNullException(ResourceStrings.GetString(114843950));

        if (!stream.CanRead)
            throw new ArgumentException(ResourceStrings.GetString(114843961), ResourceStrings.GetString(114843933));

        inflater = new InflateState(null, true, uncompressedSize);
        baseStream = stream;
        inputBuffer = new byte[8192];
    }

    public override bool CanRead => baseStream != null && baseStream.CanRead;

    public override bool CanWrite => false;

    public override bool CanSeek => false;

    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }

    public override void Flush()
    {
        EnsureNotDisposed();
    }

    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

    public override void SetLength(long value) => throw new NotSupportedException();

    public override int Read(byte[] buffer, int offset, int count)
    {
        ValidateReadArguments(buffer, offset, count);
        EnsureNotDisposed();

        var position = offset;
        var remaining = count;

        for (;;)
        {
            var decoded = inflater.Inflate(buffer, position, remaining);
            position += decoded;
            remaining -= decoded;

            if (remaining == 0 || inflater.IsFinished())
                break;

            var bytesRead = baseStream.Read(inputBuffer, 0, inputBuffer.Length);

            if (bytesRead <= 0)
                break;

            if (bytesRead > inputBuffer.Length)
                throw new InvalidDataException();

            inflater.SetInput(inputBuffer, 0, bytesRead);
        }

        return count - remaining;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new InvalidOperationException(ResourceStrings.GetString(114844044));
    }
}
