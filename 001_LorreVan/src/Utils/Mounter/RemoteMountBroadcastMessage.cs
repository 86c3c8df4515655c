/*
 * Packs a 16-byte signature, a disk size, proxy flags and a 96-byte UTF-8 model description into
 * one fixed-size value that can be viewed as raw bytes. The constructor stamps the signature and
 * encodes the trimmed description. SignatureOk and Model read those buffers back, while equality
 * and hashing compare the whole raw byte view.
 */
using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ralverio.ImageMounter.Devio;
using LTRData.Extensions.Buffers;

namespace LorreVan.Utils.Mounter;

public unsafe struct RemoteMountBroadcastMessage : IEquatable<RemoteMountBroadcastMessage>
{
    private const int MaxSignatureLength = 16;

    private const int MaxDescriptionBytes = 96;

    private fixed byte signature[MaxSignatureLength];

    public long DiskSize { get; init; }

    public IMDPROXY_FLAGS Flags { get; init; }

    private fixed byte model[MaxDescriptionBytes];

    private static ReadOnlySpan<byte> ExpectedSignature => "AIMRemoteMount00"u8;

    public RemoteMountBroadcastMessage(long size, string description, IMDPROXY_FLAGS flags)
    {
        DiskSize = size;
        Flags = flags;
        ExpectedSignature.CopyTo(
            MemoryMarshal.CreateSpan(
                ref signature[0],
                MaxSignatureLength));
        var spmodel = description.AsSpan().Trim();
        var spmodeldata = MemoryMarshal.CreateSpan(
            ref model[0],
            MaxDescriptionBytes);
        // Text longer than 96 UTF-8 bytes makes TryGetBytes report failure, and that result is
        // discarded; bytes after shorter text keep their default zero.
        _ = System.Text.Encoding.UTF8.TryGetBytes(spmodel, spmodeldata, out _);
    }

    /// <summary>
    /// A default-constructed value has an all-zero signature, so this is false for it.
    /// </summary>
    public bool SignatureOk => MemoryMarshal.CreateReadOnlySpan(
        ref signature[0],
        MaxSignatureLength)
        .SequenceEqual(ExpectedSignature);

    /// <summary>
    /// Decoding stops at the first zero byte, so zero filling after a shorter description is
    /// dropped.
    /// </summary>
    public string Model => MemoryMarshal.CreateReadOnlySpan(
        ref model[0],
        MaxDescriptionBytes)
        .ReadNullTerminatedMultiByteString(System.Text.Encoding.UTF8);

    public override readonly bool Equals(object obj) => obj is RemoteMountBroadcastMessage message && Equals(message);

    public readonly bool Equals(RemoteMountBroadcastMessage other)
        => AsBytes().SequenceEqual(other.AsBytes());

    /// <summary>
    /// Builds a one-element span over this value's own memory, then reinterprets it as bytes.
    /// </summary>
    public readonly ReadOnlySpan<byte> AsBytes()
        => MemoryMarshal.AsBytes(MemoryMarshal.CreateReadOnlySpan(ref Unsafe.AsRef(in this), 1));

    /// <summary>
    /// Hashes the same byte view that Equals compares, so equal messages hash alike.
    /// </summary>
    public override readonly int GetHashCode()
    {
        HashCode hash = new();
        hash.AddBytes(AsBytes());
        return hash.ToHashCode();
    }

    public static bool operator ==(RemoteMountBroadcastMessage left, RemoteMountBroadcastMessage right)
        => left.Equals(right);

    public static bool operator !=(RemoteMountBroadcastMessage left, RemoteMountBroadcastMessage right)
        => !(left == right);
}
