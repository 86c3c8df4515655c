/// <summary>
/// Wraps another StreamWrapper and keeps a byte array as its cache.
/// </summary>
internal sealed class CachedStream : StreamWrapper
{
    private readonly StreamWrapper BaseStream;
    private readonly byte[] Cache;
}
