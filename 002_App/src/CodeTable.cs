internal sealed class CodeTable
{
    internal static readonly short[] lengthCodes;

    internal static readonly short[] distanceCodes;

    internal static readonly CodeTable fixedLiteral;

    internal static readonly CodeTable fixedDistance;

    internal static readonly CodeTable fixedDistanceAlt;

    internal short[] codes;

    internal int[] extra;

    internal int extraBase;

    internal int maxLength;

    internal int kind;

    private CodeTable(short[] codes, int[] extra, int extraBase, int maxLength, int kind)
    {
        this.codes = codes;
        this.extra = extra;
        this.extraBase = extraBase;
        this.maxLength = maxLength;
        this.kind = kind;
    }
}
