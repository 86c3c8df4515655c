using System.Buffers.Binary;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
using LTRData.Extensions.Buffers;
using LTRData.Extensions.Formatting;
using LTRData.Extensions.Native;

public unsafe partial struct ByteDigest : IEquatable<ByteDigest>
{
    private fixed byte buffer[20];

    public ByteDigest(ReadOnlySpan<byte> bytes)
    {
        bytes.CopyTo(AsSpan());
    }

    public Span<byte> AsSpan() => MemoryMarshal.CreateSpan(ref buffer[0], 20);

    public readonly bool Equals(ByteDigest other) => this.BinaryEqual(other);

    public override readonly bool Equals(object? obj)
    {
        if (obj is ByteDigest other)
        {
            return Equals(other);
        }

        return false;
    }

    public override int GetHashCode() => BufferExtensions.GetHashCode((ReadOnlySpan<byte>)AsSpan());

    public override string ToString() => HexExtensions.ToHexString(AsSpan());

    public static bool operator ==(ByteDigest left, ByteDigest right) => left.Equals(right);
    public static bool operator !=(ByteDigest left, ByteDigest right) => !(left == right);
}
