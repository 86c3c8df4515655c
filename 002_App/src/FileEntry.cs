/// <summary>
/// One shadow-copy store that the catalog lists: its catalog entries of type 2 and 3 and its store
/// header block. Extent is the store header offset and the volume size; a store that is being
/// removed has no header, so its offset is 0.
/// </summary>
internal readonly record struct FileEntry((long Offset, long Size) Extent, Context Info, StoreRecord Store, ShadowStoreRecord Snapshot)
{
    public ShadowStoreRecord GetSnapshot() => Snapshot;
}
