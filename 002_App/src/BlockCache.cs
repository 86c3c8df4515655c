using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

internal sealed partial class BlockCache
{
    private CacheEntry[] entries;
    private Dictionary<int, CacheEntry> entryMap;
    private volatile bool modified;
    private SettingsKey key;
    private Dictionary<int, WeakReference> weakEntries;
    private object state;
    private int count;
    private object[] slots;
    private int position;
    private readonly object syncRoot = new object();

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public BlockCache(SettingsKey key)
    {
        this.key = key;
    }

    private sealed partial class CachedBlock
    {
        public byte[] data;
        public bool dirty;

        public CachedBlock(byte[] buffer, int offset, int count, bool dirty)
        {
            Initialize(buffer, offset, count, dirty);
        }
    }
}
