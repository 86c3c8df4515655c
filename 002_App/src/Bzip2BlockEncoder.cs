internal sealed partial class Bzip2BlockEncoder
{
    private sealed partial class BlockBuffers
    {
        public byte[][] CodeLengths;

        public int[][] CodeFrequencies;

        public int[][] CodeValues;

        public byte[] MtfValues;

        public int[] SelectorMtf;

        public char[] InputChars;

        public char[] OutputChars;

        public readonly bool[] InUse;

        public readonly byte[] Unseq;

        public readonly int[] SortedIndices;

        public readonly byte[] Block;

        public readonly byte[] Mtf;

        public readonly byte[] SelectorBytes;

        public readonly int[] FrequencyTable;

        public readonly short[] ZeroRunBuffer;

        public readonly byte[] SymbolMap;

        public readonly bool[] SeenSymbols;

        public readonly int[] CumulativeCounts;

        public readonly int[] RunLengths;

        public readonly int[] Heap;

        public readonly int[] Weights;

        public readonly int[] Parents;

        public readonly bool[] IsLeaf;

        public int[] BucketStarts;

        public int[] Order;

        public int[] Ranks;

        public readonly int[] SelectorCounts;
    }

    private static readonly int SetMask = 2097152;

    /// <summary>
    /// Bitwise complement of SetMask, so ANDing a value with it clears exactly the single bit that
    /// SetMask (1 &lt;&lt; 21) sets and leaves every other bit unchanged.
    /// </summary>
    private static readonly int ClearMask = ~SetMask;

    private static readonly byte GreaterIcost = 15;

    private static readonly byte LesserIcost = 0;

    private static readonly int SmallThreshold = 20;

    private static readonly int DepthThreshold = 10;

    private static readonly int WorkFactor = 30;

    /// <summary>
    /// Fixed gap table of 14 values in which each entry is three times the previous one plus one
    /// (1, 4, 13, 40, 121, ...), ending at 2391484.
    /// </summary>
    private static readonly int[] Increments = new int[14]
    {
        1, 4, 13, 40, 121, 364, 1093, 3280, 9841, 29524,
        88573, 265720, 797161, 2391484
    };

    private int blockSize100k;

    private int currentChar = -1;

    private int last;

    private int originPointer;

    private int allowableBlockSize;

    private BlockBuffers buffers;

    private BinaryBuffer output;

    private int bitBuffer;

    private int bitsLive;

    private int runLength;

    private bool blockRandomised;

    private bool firstAttempt;

    private int usedSymbolCount;

    private int mtfCount;

    private int workDone;

    private uint combinedCrc;

    private int blockCount;

    private readonly Crc32State crc = new Crc32State(true);

    public Bzip2BlockEncoder(BinaryBuffer output, int blockSize100k)
    {
        this.blockSize100k = blockSize100k;
        this.output = output;
        // Leaves 20 positions of headroom below the full capacity of blockSize100k block units;
        // for example, blockSize100k = 9 gives 9 * DeflateConstants.BlockSize - 20.
        allowableBlockSize = blockSize100k * DeflateConstants.BlockSize - 20;
        // All working arrays are allocated here, once per encoder, with sizes taken from
        // blockSize100k.
        buffers = new BlockBuffers(blockSize100k);
        // Called only after output, the size fields and buffers are assigned, so the per-block
        // setup already finds them in place.
        InitializeBlock();
    }
}
