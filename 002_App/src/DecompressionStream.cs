/// <summary>
/// Read-only, forward-only stream that hands out decoded bytes one at a time from a source stream.
/// </summary>
internal sealed partial class DecompressionStream : System.IO.Stream
{
    private bool Disposed;
    private bool RunHashTransform;
    private long streamPosition;
    private int lastIndex;
    private int originPointer;
    private int blockSizeLevel;
    private bool blockRandomized;
    private int bitBuffer;
    private int bitCount;
    private int runLength;
    private System.IO.Stream ParentStream;
    private uint storedBlockCrc;
    private uint storedCombinedCrc;
    private uint computedBlockCrc;
    private uint computedCombinedCrc;
    private int outputCount;
    private int randomCount;
    private int randomIndex;
    private int previousChar;
    private int nextIndex;
    private int nextChar;
    private int repeatCount;
    private int repeatIndex;
    private char currentChar;
    private DecoderTables tables;
    private readonly Crc32State crc = new Crc32State(true);
    private int caughtByte = -1;
    private ReadPhase readFrom = ReadPhase.StartBlock;

    public DecompressionStream(System.IO.Stream BaseStream, bool HashTransform)
    {
        this.ParentStream = BaseStream; RunHashTransform = HashTransform;
        this.ResetProperties();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        //do some math checking

        if (offset < 0)
            throw new System.IndexOutOfRangeException(string.Format("The value of the passed offset ({0}) is negative.", offset));

        if (count < 0)
            throw new System.IndexOutOfRangeException(string.Format("The value of the passed count ({0}) is negative.", count));

        if (offset + count > buffer.Length)
            throw new System.IndexOutOfRangeException(string.Format("The sum of the passed values offset ({0}) and count ({1}) is greater the the size of the buffer space ({2}).", offset, count, buffer.Length));

        if (this.ParentStream == null)
        {
            throw new System.IO.IOException(
                "Unexpected Error - There is no valid parent buffer or stream associated with the current virtual stream.");
        }

        //actually read the stream.

        int end = offset + count;
        int i = offset;
        int nextByte;
        while (i < end && (nextByte = this.ReadByte()) >= 0)
        {
            buffer[i++] = (byte)nextByte;
        }

        return (i - offset);
    }

    public override int ReadByte()
    {
        int returnByte;

        returnByte = this.caughtByte;

        this.streamPosition += 1;

        switch (readFrom)
        {
            case ReadPhase.Finished:
                return -1;

            case ReadPhase.StartBlock:
                throw new System.IO.IOException("Unexpected unknown state.");

            case ReadPhase.RandomPartA:
                throw new System.IO.IOException("Unexpected unknown state.");

            case ReadPhase.RandomPartB:
                this.SetupRandomPartB(); break;

            case ReadPhase.RandomPartC:
                this.SetupRandomPartC(); break;

            case ReadPhase.PlainPartA:
                throw new System.IO.IOException("Unexpected unknown state.");

            case ReadPhase.PlainPartB:
                this.SetupPlainPartB(); break;

            case ReadPhase.PlainPartC:
                this.SetupPlainPartC(); break;

            default:
                throw new System.IO.IOException("Unexpected unknown state.");
        }
        return returnByte;
    }

    public override bool CanRead
    {
        get
        {
            if (this.Disposed == true)
                throw new System.ObjectDisposedException("Underlying base stream is null.");

            return this.ParentStream.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            if (this.Disposed == true)
                throw new System.ObjectDisposedException("Underlying base stream is null.");

            return this.ParentStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (this.Disposed == true)
            throw new System.ObjectDisposedException("Underlying base stream is null.");

        this.ParentStream.Flush();
    }

    public override long Length =>
            //There is no real length for the base stream.
            throw new System.NotSupportedException();
    public override long Position
    {
        get
        {
            return this.streamPosition;
        }

        set =>
            //we cannot directly set the position
            throw new System.NotSupportedException();
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin) =>
            //We cannot seek.
            throw new System.NotSupportedException();
    public override void SetLength(long value) =>
            //there is no real length for the base stream.
            throw new System.NotSupportedException();

    public override void Write(byte[] buffer, int offset, int count) =>
            //We cannot write.
            throw new System.NotSupportedException();

    private sealed class DecoderTables
    {
        public readonly int[] limits;
        public readonly int[][] codeTables;
        public readonly int[][] permTables;
        public readonly int[][] baseTables;
        public readonly int[] sizeTable;
        public readonly int[] groupSizes;
        public readonly byte[] selectorData;
        public readonly char[][] charTables;
        public readonly byte[] byteTable;
        public int[] bufferIndex;
        public byte[] bufferData;
        public readonly bool[] isPresent;
        public readonly byte[] flagsA;
        public readonly byte[] flagsB;
        public readonly byte[] flagsC;
    }
}
