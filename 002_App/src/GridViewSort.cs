using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

internal partial struct WeakArrayHolder<T>
{
    private BufferHandle handle;

    public WeakArrayHolder(string name)
    {
        BufferHandle newHandle = new BufferHandle();
        BufferOwner owner = MemoryReleaser.Resolve(name);
        newHandle.Buffer = owner;
        handle = newHandle;
    }

    private static readonly global::System.Runtime.CompilerServices.ConditionalWeakTable<T[], BufferReleaser> releasers = new global::System.Runtime.CompilerServices.ConditionalWeakTable<T[], BufferReleaser>();

    private static readonly object syncRoot = new object();

    private bool TryGetTarget(out T[] array)
    {
        array = null;
        BufferOwner owner = handle?.Buffer;
        if ((owner == null))
        {
            return true;
        }
        array = owner.WeakTarget?.Target as T[];
        if ((array != null))
        {
            return true;
        }
        return false;
    }

    private T[] ResolveArray()
    {
        lock (WeakArrayHolder<T>.syncRoot)
        {
            if (TryGetTarget(out T[] array))
            {
                return array;
            }
            BufferStateHolder state = handle.Buffer.State;
            if ((state == null))
            {
                return null;
            }
            lock (state.SyncRoot)
            {
                array = state.Snapshot as T[];
            }
            if ((array != null))
            {
                Attach(array);
            }
            return array;
        }
    }

    public T[] GetArray()
    {
        return ResolveArray();
    }

    private void Attach(T[] array)
    {
        BufferReleaser releaser;
        if ((WeakArrayHolder<T>.releasers.TryGetValue(array, out releaser) != true))
        {
            BufferOwner owner = new BufferOwner();
            owner.State = new BufferStateHolder();
            owner.WeakTarget = new System.WeakReference(array);
            owner.TrackedTarget = new System.WeakReference(array, true);
            releaser = new BufferReleaser(array, owner, owner.State);
            WeakArrayHolder<T>.releasers.Add(array, releaser);
        }
        handle.Buffer = releaser.Owner;
    }

    public void SetArray(T[] array)
    {
        lock (WeakArrayHolder<T>.syncRoot)
        {
            if ((array == null))
            {
                handle = null;
                return;
            }
            handle = new BufferHandle();
            Attach(array);
        }
    }

    public void ReplaceArray(T[] array)
    {
        SetArray(array);
    }

    public void ClearArray()
    {
        SetArray(null);
    }
}
