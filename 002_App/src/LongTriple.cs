/// <summary>
/// One 24-byte entry of a shadow-copy store block range list.
/// </summary>
internal readonly record struct LongTriple(long StoreOffset, long RelativeOffset, long Size)
{
    public static int GetSize() => 24;
}
