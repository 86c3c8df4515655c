using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// 16 bytes held inline, such as an MD4 digest.
/// </summary>
internal unsafe struct AccessRights
{
    private fixed byte data[16];

    [UnscopedRef]
    public Span<byte> AsSpan() => System.Runtime.InteropServices.MemoryMarshal.CreateSpan(ref data[0], 16);

    public override string ToString() => Convert.ToHexString(AsSpan());
}
