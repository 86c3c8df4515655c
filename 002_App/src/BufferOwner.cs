using System;

/// <summary>
/// A weakly held array (WeakArrayHolder) and its state: when the array is collected, its
/// releaser keeps a snapshot of its contents, from which the holder brings it back.
/// </summary>
internal sealed class BufferHandle
{
    public BufferOwner Buffer;
}

internal sealed class BufferOwner
{
    public BufferStateHolder State;
    public WeakReference WeakTarget;
    public WeakReference TrackedTarget;
}

internal sealed class BufferStateHolder
{
    public readonly object SyncRoot = new object();
    public bool IsReleased;
    public Array Snapshot;
}

internal static class MemoryReleaser
{
    public static BufferOwner Resolve(string name)
        => new BufferOwner { State = new BufferStateHolder() };

    public static Array Release(Array buffer)
        => (Array)buffer.Clone();
}
