using System;
using System.Runtime.InteropServices;
using System.Text;
using Ralverio.ImageMounter.Devio;

internal unsafe partial struct ProxyDiskDescriptor : IEquatable<ProxyDiskDescriptor>
{
    private fixed byte identifier[16];
    private readonly long diskSize;
    private readonly IMDPROXY_FLAGS flags;
    private fixed byte productName[96];

    public ProxyDiskDescriptor(long diskSize, string productName, IMDPROXY_FLAGS flags)
    {
        DiskSize = diskSize;
        SetFlags(flags);
        var identifierSpan = MemoryMarshal.CreateSpan(ref identifier[0], 16);
        ReadOnlySpan<byte> identifierBytes = GetIdentifierBytes();
        identifierBytes.CopyTo(identifierSpan);
        var trimmedName = productName.AsSpan().Trim();
        var productNameSpan = MemoryMarshal.CreateSpan(ref this.productName[0], 96);
        Encoding.UTF8.TryGetBytes(trimmedName, productNameSpan, out _);
    }

    public long DiskSize
    {
        readonly get => diskSize;
        init => diskSize = value;
    }

    public override readonly bool Equals(object obj)
    {
        if (obj is ProxyDiskDescriptor other)
        {
            return Equals(other);
        }

        return false;
    }

    public readonly bool Equals(ProxyDiskDescriptor other) => GetBytes().SequenceEqual(other.GetBytes());

    public override readonly int GetHashCode()
    {
        var hash = default(HashCode);
        hash.AddBytes(GetBytes());
        return hash.ToHashCode();
    }

    public static bool operator ==(ProxyDiskDescriptor left, ProxyDiskDescriptor right) => left.Equals(right);

    public static bool operator !=(ProxyDiskDescriptor left, ProxyDiskDescriptor right) => !(left == right);
}
