// Stand-in for the maker's buffer extensions:
// only the members the program calls, written from its callers.
using System.Text;

namespace LTRData.Extensions.Buffers;

public static class BufferExtensions
{
    public static int GetHashCode(ReadOnlySpan<byte> bytes)
    {
        var hash = new HashCode();
        hash.AddBytes(bytes);
        return hash.ToHashCode();
    }

    /// <summary>Bit <paramref name="index"/> of a bitmap, lowest bit of each byte first.</summary>
    public static bool GetBit(this byte[] bitmap, long index) => (bitmap[index >> 3] & (1 << (int)(index & 7))) != 0;

    /// <summary>Index of the first zero byte, or -1.</summary>
    public static int IndexOfTerminator(this ReadOnlySpan<byte> bytes) => bytes.IndexOf((byte)0);

    /// <summary>The text before the first zero byte (all of it if there is none).</summary>
    public static string ReadNullTerminatedMultiByteString(this ReadOnlySpan<byte> bytes, Encoding encoding)
    {
        var end = bytes.IndexOf((byte)0);
        return encoding.GetString(end < 0 ? bytes : bytes[..end]);
    }

    /// <summary>The text before the first null char (all of it if there is none).</summary>
    public static string ReadNullTerminatedUnicodeString(this ReadOnlySpan<char> chars)
    {
        var end = chars.IndexOf('\0');
        return (end < 0 ? chars : chars[..end]).ToString();
    }
}
