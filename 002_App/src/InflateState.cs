/// <summary>
/// internal inflate state data
/// </summary>
internal sealed partial class InflateState
{
    private static readonly byte[] codeLengthOrder;

    private static readonly int[] lengthBase;

    private static readonly int[] distanceBase;

    private static readonly byte[] lengthExtraBits;

    private static readonly byte[] distanceExtraBits;

    private readonly ChecksumCalculator checksum;

    private readonly HuffmanDecoder huffmanDecoder;

    private HuffmanTable literalTable;

    private HuffmanTable distanceTable;

    private InflateBlock currentBlock;

    private readonly bool hasInput;

    private int mode;

    private InflateWindow window;

    private int bitBuffer;

    private int bitCount;

    private int blockType;

    private int storedLength;

    private int literalCount;

    private int distanceCount;

    private int codeLengthCount;

    private int codeIndex;

    private int repeatLength;

    private int lastSymbol;

    private readonly byte[] codeLengths;

    private readonly byte[] codeLengthLengths;

    private readonly bool rawDeflate;

    private HuffmanTable codeLengthTable;

    private readonly long totalLength;

    private long position;

    private readonly BaseStream input;

    private readonly byte[] headerBuffer = new byte[4];

    internal InflateState(BaseStream input, bool rawDeflate, long totalLength)
    {
        checksum = new ChecksumCalculator();
        huffmanDecoder = new HuffmanDecoder();
        codeLengths = new byte[320];
        codeLengthLengths = new byte[19];
        this.rawDeflate = rawDeflate;
        this.totalLength = totalLength;
        if (input != null)
        {
            this.input = input;
            hasInput = true;
        }
        Reset();
    }
}
