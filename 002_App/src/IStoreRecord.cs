/// <summary>
/// A shadow-copy catalog entry: every entry starts with its 8-byte record type.
/// </summary>
internal interface IStoreRecord
{
    long RecordType { get; }
}

/// <summary>
/// A shadow-copy catalog store entry: the offsets of the chains that make up one store.
/// </summary>
internal interface IStoreRecord2
{
    long StoreBlockListOffset { get; }

    long StoreHeaderOffset { get; }

    long StoreBlockRangeListOffset { get; }

    long StoreCurrentBitmapOffset { get; }

    long StorePreviousBitmapOffset { get; }
}

/// <summary>
/// A shadow-copy block that starts with the 128-byte block header.
/// </summary>
internal interface IShadowCopyRecord
{
    RecordKind RecordType { get; }

    long NextBlockOffset { get; }
}
