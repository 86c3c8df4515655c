using System;

internal sealed class BufferReleaser
{
    public readonly Array Buffer;
    public readonly BufferOwner Owner;
    public readonly BufferStateHolder State;

    public BufferReleaser(Array buffer, BufferOwner owner, BufferStateHolder state)
    {
        Buffer = buffer;
        Owner = owner;
        State = state;
    }

    ~BufferReleaser()
    {
        lock (State.SyncRoot)
        {
            if (!State.IsReleased)
            {
                State.Snapshot = MemoryReleaser.Release(Buffer);
                State.IsReleased = true;
                Array.Clear(Buffer, 0, Buffer.Length);
            }
        }
    }
}
