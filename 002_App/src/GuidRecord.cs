using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal unsafe readonly struct GuidRecord
{
    private readonly Guid guid;
    private readonly int flags;
    private readonly long offset;
    private readonly int length;
    private readonly int count;
    private readonly int reserved;
    private static readonly int Size;

    static GuidRecord()
    {
        var size = sizeof(GuidRecord);

        Size = size;
    }
}
