/*
 * Holds a range's start, end and size with a RangeKind and flags; instances compare and test
 * equality.
 */
using System;

internal readonly partial struct ByteRange : IComparable<ByteRange>, IEquatable<ByteRange>
{
    private readonly long Start;
    private readonly long End;
    private readonly long Size;
    private readonly RangeKind Kind;
    private readonly uint Flags2;
    private static readonly int Empty;
}
