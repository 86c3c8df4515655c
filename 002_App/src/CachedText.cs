using System.Runtime.CompilerServices;

internal struct CachedText
{
    private NodeBuilder _cachedHeightsForExtents;
    public CachedText(string path)
    {
        _cachedHeightsForExtents = new()
        {
            Options = PathResolver.Resolve(path)
        };
    }
    private static readonly ConditionalWeakTable<string, DeferredLoader> Contexts = new ConditionalWeakTable<string, DeferredLoader>();
    private static readonly object SyncLock = new object();
}
