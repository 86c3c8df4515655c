using System.Text;

internal sealed partial class KindDescriptor : DescriptorBase
{
    private char marker;

    internal EnumKind Kind;

    public override string ToString()
    {
        var builder = new StringBuilder(ResourceStrings.tds(114844370));
        builder.Append(EnumHelper.erj(Kind)).Append(' ').Append(whz());
        return builder.ToString();
    }
}

/// <summary>
/// Encode and Decode come in pairs: the int overloads take a length and return an int, and the
/// array overloads work on count bytes starting at offset.
/// </summary>
internal abstract class ByteCodec : CodecBase
{
    public abstract void Configure(bool forEncoding, ByteBufferBase parameters);

    public abstract int Encode(int length);

    public abstract int Decode(int length);

    public abstract byte[] Encode(byte[] buffer, int offset, int count);

    public abstract byte[] Decode(byte[] buffer, int offset, int count);

    /// <summary>
    /// One zero-length array shared by every derived codec, so an empty result needs no new
    /// allocation.
    /// </summary>
    protected static readonly byte[] EmptyBytes = new byte[0];
}
