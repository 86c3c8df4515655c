internal sealed partial class HuffmanTable
{
    private readonly int _bits;
    private readonly short[] _table;
    private readonly short[] _left;
    private readonly short[] _right;
    private readonly byte[] _codeLengthArray;
    private readonly int _mask;

    public HuffmanTable(byte[] codeLengths)
    {
        _codeLengthArray = codeLengths;

        if (_codeLengthArray.Length == 288)
        {
            _bits = 9;
        }
        else
        {
            _bits = 7;
        }

        _mask = (1 << _bits) - 1;
        _table = new short[1 << _bits];
        _left = new short[2 * _codeLengthArray.Length];
        _right = new short[2 * _codeLengthArray.Length];

        CreateTable();
    }

    private static readonly HuffmanTable s_staticLiteralLengthTable = new HuffmanTable(GetStaticLiteralTreeLength());
    private static readonly HuffmanTable s_staticDistanceTable = new HuffmanTable(GetStaticDistanceTreeLength());
}
