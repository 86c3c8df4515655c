using System;

internal class DiskEventArgs : EventArgs
{
    private int sequence;
    private bool handled;
    private FileRecord2 record;
    private RecordKind2 kind;
    private string path;
    private long offset;
    private long size;

    internal DiskEventArgs(string path, RecordKind2 kind)
    {
        this.path = path;
        this.kind = kind;
    }
}
