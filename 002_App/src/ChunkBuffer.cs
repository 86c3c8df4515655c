/*
 * Holds a chunk's bytes as an array and a memory view, with length, offset and validity flag.
 */
using System;

internal sealed class ChunkBuffer
{
    private bool IsValid;
    private uint Length;
    private byte[] Data2;
    private ReadOnlyMemory<byte> Memory;
    private int Offset;
}
