using System;
using System.Collections.Generic;
using System.Text;

readonly partial struct CacheKey : IEquatable<CacheKey>
{
    private readonly CompositeKey4[] keys;
    private readonly Payload payload;
    private readonly ContentKey contentKey;
    private readonly ReadOnlyMemory<byte> data;
    private readonly int format;
    private readonly SecurityDescriptorInfo securityDescriptor;

    public CacheKey(CompositeKey4[] keys, Payload payload, ContentKey contentKey, ReadOnlyMemory<byte> data, int format, SecurityDescriptorInfo securityDescriptor)
    {
        this.keys = keys;
        this.payload = payload;
        this.contentKey = contentKey;
        this.data = data;
        this.format = format;
        this.securityDescriptor = securityDescriptor;
    }

    public override string ToString()
    {
        var sb = new StringBuilder("PackedRecord { ");

        sb.Append("headers: ");

        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }

        sb.Append('}');

        return sb.ToString();
    }

    public static bool operator !=(CacheKey left, CacheKey right) => !(left == right);

    public static bool operator ==(CacheKey left, CacheKey right) => left.Equals(right);

    public override int GetHashCode()
    {
        return (((((((((EqualityComparer<CompositeKey4[]>.Default.GetHashCode(keys) * -1521134295) + EqualityComparer<Payload>.Default.GetHashCode(payload)) * -1521134295) + EqualityComparer<ContentKey>.Default.GetHashCode(contentKey)) * -1521134295) + EqualityComparer<ReadOnlyMemory<byte>>.Default.GetHashCode(data)) * -1521134295) + EqualityComparer<int>.Default.GetHashCode(format)) * -1521134295) + EqualityComparer<SecurityDescriptorInfo>.Default.GetHashCode(securityDescriptor);
    }

    public override bool Equals(object? obj)
    {
        return obj is CacheKey record && Equals(record);
    }

    public bool Equals(CacheKey other)
    {
        return EqualityComparer<CompositeKey4[]>.Default.Equals(keys, other.keys) &&
            EqualityComparer<Payload>.Default.Equals(payload, other.payload) &&
            EqualityComparer<ContentKey>.Default.Equals(contentKey, other.contentKey) &&
            EqualityComparer<ReadOnlyMemory<byte>>.Default.Equals(data, other.data) &&
            EqualityComparer<int>.Default.Equals(format, other.format) &&
            EqualityComparer<SecurityDescriptorInfo>.Default.Equals(securityDescriptor, other.securityDescriptor);
    }
}
