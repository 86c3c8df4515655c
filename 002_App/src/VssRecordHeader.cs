/*
 * Lays out an unsafe fixed-size struct for a shadow-copy record header. It holds an identifier
 * Guid, a version, a record kind, three block offsets, an information size and an inline 72-byte
 * raw buffer, all exposed through read-only accessors.
 */
using System;

internal unsafe partial struct VssRecordHeader : IShadowCopyRecord
{
    private readonly Guid _vssIdentifier;
    private readonly int _version;
    private readonly RecordKind _recordType;
    private readonly long _relativeBlockOffset;
    private readonly long _currentBlockOffset;
    private readonly long _nextBlockOffset;
    private readonly long _sizeOfInformation;
    private fixed byte _rawHeader[72];

    /// <summary>
    /// sizeof covers the whole unmanaged layout, including the 72 inline bytes and any padding, so
    /// the result changes if fields are added or reordered.
    /// </summary>
    public static int GetSize() => sizeof(VssRecordHeader);

    public readonly Guid VSSIdentifier => _vssIdentifier;

    public readonly int Version => _version;

    public readonly RecordKind RecordType => _recordType;

    public readonly long RelativeBlockOffset => _relativeBlockOffset;

    public readonly long CurrentBlockOffset => _currentBlockOffset;

    public readonly long NextBlockOffset => _nextBlockOffset;

    public readonly long SizeOfInformation => _sizeOfInformation;
}
