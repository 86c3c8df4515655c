/*
 * Declares a Stream subclass whose fields hold bit-level decoding state. This covers a bit buffer
 * and bit count, the current block's type, length and final/uncompressed flags, and a window with
 * size, mask and position. It also keeps four distance values and the copy, insert, literal and
 * command counters, plus a nested set of lookup arrays.
 */
using System.IO;

internal sealed partial class HuffmanDecodeStream : Stream
{
    private bool _isFinalBlock;
    private bool _isEndOfStream;
    /// <summary>
    /// _position is a long, while _inputPosition and _outputPosition are int.
    /// </summary>
    private long _position;
    private int _bitBuffer;
    private int _bitCount;
    private int _blockType;
    private bool _isUncompressed;
    private int _blockLength;
    private int _windowSize;
    private readonly ByteSource _source;
    private int _inputPosition;
    private Stream _baseStream;
    private int _outputPosition;
    private DecodeTable _decodeTable;
    private uint _distance0;
    private uint _distance1;
    private uint _distance2;
    private uint _distance3;
    private int _state;
    private int _copyLength;
    private int _copyDistance;
    private int _insertLength;
    private int _literalCount;
    private int _commandCount;
    private int _windowPosition;
    private int _windowMask;
    private char _lastChar;
    private DecodeTables _tables;

    public override bool CanRead { get; }

    public override bool CanSeek { get; }

    public override bool CanWrite { get; }

    public override long Length { get; }

    public override long Position { get; set; }

    /// <summary>
    /// Every array here except windowOffsets and window is readonly, so only those two can be
    /// replaced after construction; the contents of any array can still change.
    /// </summary>
    private sealed class DecodeTables
    {
        public readonly bool[] isLeaf;
        public readonly byte[] lengths;
        public readonly byte[] symbols;
        public readonly byte[] codes;
        public readonly int[] offsets;
        public readonly int[][] forward;
        public readonly int[][] backward;
        public readonly int[][] reverse;
        public readonly int[] counts;
        public readonly int[] starts;
        public readonly byte[] masks;
        public readonly char[][] names;
        public readonly byte[] extra;
        public int[] windowOffsets;
        public byte[] window;
    }
}
