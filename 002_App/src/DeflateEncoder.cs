internal sealed class DeflateEncoder
{
    internal DeflateEncoder()
    {
        dynLiteralCodes = new short[HEAP_SIZE * 2];
        dynDistanceCodes = new short[(2 * CompressionConstants.DistanceCodes + 1) * 2];
        dynBitLengthCodes = new short[(2 * CompressionConstants.BitLengthCodes + 1) * 2];
    }

    private static readonly int MAX_MEM_LEVEL = 9;
    private static readonly int DEF_MEM_LEVEL = 8;
    private static readonly int Buf_size = 16;
    private static readonly string[] z_errmsg = new[]
    {
        "need dictionary",
        "stream end",
        "",
        "file error",
        "stream error",
        "data error",
        "insufficient memory",
        "buffer error",
        "incompatible version",
        ""
    };

    private static readonly int PRESET_DICT = 32;
    private static readonly int INIT_STATE = 42;
    private static readonly int BUSY_STATE = 113;
    private static readonly int FINISH_STATE = 666;
    private static readonly int Z_DEFLATED = 8;
    private const int STORED_BLOCK = 0;
    private const int STATIC_TREES = 1;
    private const int DYN_TREES = 2;
    private static readonly int Z_BINARY = 0;
    private static readonly int Z_ASCII = 1;
    private static readonly int Z_UNKNOWN = 2;
    private static readonly int MIN_MATCH = 3;
    private static readonly int MAX_MATCH = 258;
    private static readonly int MIN_LOOKAHEAD = (MAX_MATCH + MIN_MATCH + 1);
    private static readonly int HEAP_SIZE = (2 * CompressionConstants.LiteralCodes + 1);
    private static readonly int END_BLOCK = 256;

    private BlockCallback blockCallback;

    internal ProtocolSession output;

    internal int windowPosition;

    internal byte[] window;

    internal int windowSize;

    internal int blockStart;

    internal sbyte statusFlag;

    internal int matchLength;

    internal int prevMatch;

    internal int matchAvailable;

    internal int strStartPos;

    internal byte[] pendingBuffer;

    internal int pendingCount;

    internal short[] headTable;

    internal short[] prevTable;

    internal int hashBits;

    internal int hashSize;

    internal int hashMask;

    internal int hashShift;

    internal int lookahead;

    internal int insertCount;

    private DeflateConfig config;

    internal int maxLazyMatch;

    internal int goodMatch;

    internal int niceMatch;

    internal int maxChainLength;

    internal int bitBuffer;

    internal int bitCount;

    internal int bitsValid;

    internal BlockFactory windowBuffer;

    internal ChecksumState2 huffmanBuilder;

    internal short[] dynLiteralCodes;

    internal short[] dynDistanceCodes;

    internal short[] dynBitLengthCodes;

    internal int symbolCount;

    internal int lastLiteralCount;

    internal int optLength;

    internal int staticLength;

    internal int matchesCount;

    internal int literalBits;

    internal int heapSize;

    internal int heapMaximum;

    internal int depthCounter;

    internal int litBufSize;

    internal short blockLimit;

    internal int matchDistance;

    private bool headerEmitted;

    internal DynamicTree literalTree = new DynamicTree();

    internal DynamicTree distanceTree = new DynamicTree();

    internal DynamicTree bitLengthTree = new DynamicTree();

    internal short[] bitLengthCount = new short[CompressionConstants.MaxBits + 1];

    internal int[] heapNodes = new int[2 * CompressionConstants.LiteralCodes + 1];

    internal sbyte[] depthValues = new sbyte[2 * CompressionConstants.LiteralCodes + 1];

    private bool wantHeader = true;

    internal sealed class DeflateConfig
    {
        internal int goodLength;

        internal int maxLazy;

        internal int niceLength;

        internal int maxChain;

        internal CompressionStrategy strategy;

        private static readonly DeflateConfig[] table;

        private DeflateConfig(int goodLength, int maxLazy, int niceLength, int maxChain, CompressionStrategy strategy)
        {
            this.goodLength = goodLength;
            this.maxLazy = maxLazy;
            this.niceLength = niceLength;
            this.maxChain = maxChain;
            this.strategy = strategy;
        }

        static DeflateConfig()
        {
            table = new DeflateConfig[]
            {
                new DeflateConfig(0, 0, 0, 0, CompressionStrategy.Store),
                new DeflateConfig(4, 4, 8, 4, CompressionStrategy.Fast),
                new DeflateConfig(4, 5, 16, 8, CompressionStrategy.Fast),
                new DeflateConfig(4, 6, 32, 32, CompressionStrategy.Fast),
                new DeflateConfig(4, 4, 16, 16, CompressionStrategy.Slow),
                new DeflateConfig(8, 16, 32, 32, CompressionStrategy.Slow),
                new DeflateConfig(8, 16, 128, 128, CompressionStrategy.Slow),
                new DeflateConfig(8, 32, 128, 256, CompressionStrategy.Slow),
                new DeflateConfig(32, 128, 258, 1024, CompressionStrategy.Slow),
                new DeflateConfig(32, 258, 258, 4096, CompressionStrategy.Slow)
            };
        }
    }

    internal delegate BlockResult BlockCallback(BlockInput input);
}
