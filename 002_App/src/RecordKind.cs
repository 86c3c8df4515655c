/// <summary>
/// The record type of a shadow-copy block, a 4-byte field after the block's identifier and
/// version.
/// </summary>
internal enum RecordKind
{
    VolumeHeader = 1,
    StoreBlockRangesList = 5,
}
