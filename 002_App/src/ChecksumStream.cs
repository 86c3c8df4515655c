using System;
using System.IO;

internal sealed partial class ChecksumStream : Stream
{
    private int position;
    private bool leaveOpen;
    private Bzip2BlockEncoder encoder;
    private uint combinedChecksum;
    private Stream baseStream;
    private BinaryBuffer output;
    private int windowBits;

    private StreamMode mode = StreamMode.Finished;

    public ChecksumStream(Stream stream, int windowBits, bool dontCloseBaseStream)
    {
        if (windowBits < DeflateConstants.MinLevel || windowBits > DeflateConstants.MaxLevel)
        {
            throw new ArgumentException(
                string.Format(ResourceStrings.GetString(114847552), windowBits, DeflateConstants.MinLevel, DeflateConstants.MaxLevel),
                ResourceStrings.GetString(114847617));
        }

        this.baseStream = stream;
        if (!this.baseStream.CanWrite)
        {
            throw new ArgumentException(
                ResourceStrings.GetString(114847644),
                ResourceStrings.GetString(114847742));
        }

        this.output = new BinaryBuffer(this.baseStream);
        this.windowBits = windowBits;
        this.encoder = new Bzip2BlockEncoder(this.output, windowBits);
        this.leaveOpen = dontCloseBaseStream;
        this.combinedChecksum = 0;

        this.StartEncoding();
    }

    public override void Close()
    {
        if (this.baseStream != null)
        {
            var stream = this.baseStream;

            this.FinishEncoding();

            if (!this.leaveOpen)
            {
                stream.Close();
            }
        }
    }

    public override void Flush()
    {
        if (this.baseStream != null)
        {
            this.output.Flush();
            this.baseStream.Flush();
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (offset < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114845965), offset));
        }
        if (count < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114846060), count));
        }
        if (offset + count > buffer.Length)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114846026), offset, count, buffer.Length));
        }
        if (this.baseStream == null)
        {
            throw new IOException(ResourceStrings.GetString(114846116));
        }
        if (count == 0)
        {
            return;
        }

        var c = 0;
        var remaining = count;
        do
        {
            var written = this.encoder.AddData(buffer, offset, remaining);

            if (written != remaining)
            {
                this.output.BeginBlock();
                this.encoder.CompressBlock();

                this.combinedChecksum = (this.combinedChecksum << 1) | (this.combinedChecksum >> 31);
                this.combinedChecksum ^= this.encoder.GetBlockChecksum();

                offset += written;
            }
            remaining -= written;
            c += written;

        } while (remaining > 0);

        position += c;
    }

    public override bool CanRead
    {
        get { return false; }
    }
    public override bool CanSeek
    {
        get { return false; }
    }
    public override bool CanWrite
    {
        get
        {
            if (this.baseStream == null)
            {
                throw new ObjectDisposedException(ResourceStrings.GetString(114846097));
            }
            return this.baseStream.CanWrite;
        }
    }
    public override long Length
    {
        get { throw new NotSupportedException(); }
    }
    public override long Position
    {
        get { return position; }
        set { throw new NotSupportedException(); }
    }
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }
}
