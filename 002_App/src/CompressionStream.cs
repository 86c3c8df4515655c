using System;
using System.IO;

internal sealed partial class CompressionStream : Stream
{
    protected internal BlockInput flushMode;
    protected internal ProtocolSession zStream;
    protected internal Stream baseStream;
    protected internal CompressionMethod method;
    protected internal CompressionLevel level;
    protected internal BlockFactory strategy;
    protected internal bool leaveOpen;
    protected internal byte[] buffer;
    protected internal int bufferSize = 1024 * 16;
    protected internal byte[] singleByte = new byte[1];
    protected internal ChecksumState2 checksum;
    private Crc32State crc;
    protected internal StreamMode mode = StreamMode.Undefined;
    protected internal int headerSize;
    protected internal string fileName;
    protected internal string comment;
    protected internal DateTime lastModified;
    private bool endOfInput;

    public CompressionStream(Stream stream, CompressionLevel compressionLevel, BlockFactory compressionStrategy, CompressionMethod compressionMethod, bool keepOpen)
    {
        flushMode = BlockInput.None;
        baseStream = stream;
        leaveOpen = keepOpen;
        level = compressionLevel;

        method = compressionMethod;
        strategy = compressionStrategy;
        if (compressionMethod == CompressionMethod.GZip)
            crc = new Crc32State();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (crc != null)
            crc.oml(buffer, offset, count);

        if (mode == StreamMode.Undefined)
            mode = StreamMode.Writer;
        else if (mode != StreamMode.Writer)
            throw new CompressionException(ResourceStrings.tds(114867954));
        if (count == 0)
            return;
        aivr().payload = buffer;
        zStream.payloadOffset = offset;
        zStream.payloadLength = count;
        bool zlib_stream_end;
        do
        {
            zStream.digest = aivs();
            zStream.digestOffset = 0;
            zStream.digestLength = this.buffer.Length;
            int rc = aivq() ? zStream.vgq(flushMode) : zStream.vgp(flushMode);
            if (rc != 0 && rc != 1)
                throw new CompressionException((aivq() ? ResourceStrings.tds(114867501) : ResourceStrings.tds(114867924)) + ResourceStrings.tds(114867494) + zStream.label);
            baseStream.Write(this.buffer, 0, this.buffer.Length - zStream.digestLength);
            zlib_stream_end = zStream.payloadLength == 0 && zStream.digestLength != 0;
            if (method != CompressionMethod.GZip)
                continue;
            if (!aivq())
                zlib_stream_end = zStream.payloadLength == 8 && zStream.digestLength != 0;
        }
        while (!zlib_stream_end);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (!disposing)
            return;
        if (baseStream == null)
            return;
        try
        {
            aivt();
        }
        finally
        {
            onj();
            if (!leaveOpen)
                baseStream.Dispose();
            baseStream = null;
        }
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        baseStream.SetLength(value);
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.Undefined)
        {
            if (!baseStream.CanRead)
                throw new CompressionException(ResourceStrings.tds(114867414));
            mode = StreamMode.Reader;
            aivr().payloadLength = 0;
            if (method == CompressionMethod.GZip)
            {
                headerSize = aivv();
                if (headerSize == 0)
                    return 0;
            }
        }
        if (mode != StreamMode.Reader)
            throw new CompressionException(ResourceStrings.tds(114864904));
        if (count == 0)
            return 0;
        if (endOfInput && aivq())
            return 0;
        if (buffer == null)
            throw new ArgumentNullException(ResourceStrings.tds(114865001));
        if (count < 0)
            throw new ArgumentOutOfRangeException(ResourceStrings.tds(114864996));
        if (offset < buffer.GetLowerBound(0))
            throw new ArgumentOutOfRangeException(ResourceStrings.tds(114865023));
        if (offset + count > buffer.GetLength(0))
            throw new ArgumentOutOfRangeException(ResourceStrings.tds(114864970));
        int z = 0;
        zStream.digest = buffer;
        zStream.digestOffset = offset;
        zStream.digestLength = count;
        zStream.payload = aivs();
        do
        {
            if (zStream.payloadLength == 0 && !endOfInput)
            {
                zStream.payloadOffset = 0;
                zStream.payloadLength = baseStream.Read(this.buffer, 0, this.buffer.Length);
                if (zStream.payloadLength == 0)
                    endOfInput = true;
            }

            z = aivq() ? zStream.vgq(flushMode) : zStream.vgp(flushMode);

            if (endOfInput && z == -5)
                return 0;
            if (z != 0 && z != 1)
                throw new CompressionException(string.Format(ResourceStrings.tds(114864965), aivq() ? ResourceStrings.tds(114867501) : ResourceStrings.tds(114867924), z, zStream.label));
            if (endOfInput || z == 1)
                if (zStream.digestLength == count)
                    break;
        }
        while (zStream.digestLength > 0 && !endOfInput && z == 0);
        if (zStream.digestLength > 0)
        {
            if (endOfInput && aivq())
            {
                z = zStream.vgq(BlockInput.Finish);
                if (z != 0 && z != 1)
                    throw new CompressionException(string.Format(ResourceStrings.tds(114865080), z, zStream.label));
            }
        }
        z = count - zStream.digestLength;
        if (crc != null)
            crc.oml(buffer, offset, z);

        return z;
    }

    public override bool CanRead
    {
        get { return baseStream.CanRead; }
    }

    public override bool CanSeek
    {
        get { return baseStream.CanSeek; }
    }

    public override bool CanWrite
    {
        get { return baseStream.CanWrite; }
    }

    public override long Length
    {
        get { return baseStream.Length; }
    }

    public override long Position
    {
        get
        {
            throw new NotSupportedException();
        }
        set { throw new NotSupportedException(); }
    }
}
