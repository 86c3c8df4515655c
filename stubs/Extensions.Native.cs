// Stand-in for the maker's native memory helpers:
// only the members the program calls, written from its callers.
using System.Runtime.InteropServices;

namespace LTRData.Extensions.Native;

public static class NativeCompareExtensions
{
    public static bool IsBufferZero(ReadOnlySpan<byte> buffer) => !buffer.ContainsAnyExcept((byte)0);

    /// <summary>Compares two values of a plain struct byte for byte.</summary>
    public static bool BinaryEqual<T>(this T first, T second) where T : unmanaged
        => MemoryMarshal.AsBytes(new ReadOnlySpan<T>(in first))
        .SequenceEqual(MemoryMarshal.AsBytes(new ReadOnlySpan<T>(in second)));
}
