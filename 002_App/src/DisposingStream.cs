using System;
using System.Collections.Generic;

sealed class DisposingStream : System.IO.Stream
{
    private System.IO.Stream stream;
    private List<IDisposable> additionalDisposable;

    public DisposingStream(System.IO.Stream stream, params IDisposable[] additionalDisposable)
    {
        if (stream == null)
            throw new ArgumentNullException(nameof(stream));
        this.stream = stream;
        this.additionalDisposable = new List<IDisposable>(additionalDisposable);
    }

    public override bool CanRead => stream.CanRead;
    public override bool CanWrite => stream.CanWrite;
    public override bool CanSeek => stream.CanSeek;
    public override long Length => stream.Length;
    public override long Position { get => stream.Position; set => stream.Position = value; }

    public override void Flush() => stream.Flush();
    public override void SetLength(long value) => stream.SetLength(value);

    public override void Close()
    {
        stream.Close();
        foreach (var item in additionalDisposable)
            item.Dispose();
    }

    public override int Read(byte[] buffer, int offset, int count) => stream.Read(buffer, offset, count);
    public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
    public override long Seek(long offset, System.IO.SeekOrigin origin) => stream.Seek(offset, origin);
}
