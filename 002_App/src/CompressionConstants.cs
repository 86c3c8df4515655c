internal static class CompressionConstants
{
    internal static readonly int MaxBits = 15; // bits
    internal static readonly int BitLengthCodes = 19;
    internal static readonly int DistanceCodes = 30;
    internal static readonly int LiteralValues = 256; // 2^8 literals
    internal static readonly int LengthCodes = 29;
    internal static readonly int LiteralCodes = LiteralValues + 1 + LengthCodes;
    internal static readonly int MaxBitLengthBits = 7; // bits
    internal static readonly int RepeatPrevious = 16;
    internal static readonly int RepeatZeroShort = 17;
    internal static readonly int RepeatZeroLong = 18;
}
