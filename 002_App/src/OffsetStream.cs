using System;

using System.Text;
using System.IO;



internal sealed class OffsetStream : System.IO.Stream
{

    private System.IO.Stream baseStream;

    private long baseOffset;

    public OffsetStream(System.IO.Stream aBaseStream, long iBaseStreamOffset)
    { if (aBaseStream == null) { throw new System.ArgumentNullException(ResourceStrings.GetString(115030870)); }; baseStream = aBaseStream; baseOffset = iBaseStreamOffset; baseStream.Seek(baseOffset, System.IO.SeekOrigin.Begin); }

    public override bool CanRead => baseStream.CanRead;

    public override bool CanWrite => baseStream.CanWrite;

    public override bool CanSeek => baseStream.CanSeek;

    public override long Length => checked(baseStream.Length - baseOffset);

    public override long Position

    {
        get => checked(baseStream.Position - baseOffset);
        set => baseStream.Position = checked(value + baseOffset);
    }

    public override int Read(byte[] buffer, int offset, int count) => baseStream.Read(buffer, offset, count);
    public override void Write(byte[] buffer, int offset, int count) => baseStream.Write(buffer, offset, count);

    public override int ReadByte() => baseStream.ReadByte();
    public override void WriteByte(byte value) => baseStream.WriteByte(value);

    public override void Flush() => baseStream.Flush();

    public override long Seek(long offset, System.IO.SeekOrigin origin) => checked(baseStream.Seek(offset + (origin == System.IO.SeekOrigin.Begin ? baseOffset : 0), origin) - baseOffset);
    public override void SetLength(long value) => baseStream.SetLength(checked(value + baseOffset));


    public override void Close()
    {
        baseStream.Close();
    }
}
