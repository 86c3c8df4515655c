using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

internal sealed class KeyedStreamWrapper : SeekableStreamBase
{
    private readonly System.Int32 key;
    private readonly System.IO.Stream baseStream;
    public KeyedStreamWrapper(System.IO.Stream stream, System.Int32 seed) { baseStream = stream; key = seed ^ -559030707; }
}

internal readonly partial struct MemoryKey : System.IEquatable<MemoryKey>
{
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder(ResourceStrings.tds(114832473));
        sb.Append(ResourceStrings.tds(114895292));
        if (gsv(sb))
        { sb.Append(' '); }
        sb.Append('}');
        return sb.ToString();
    }

    public static bool operator !=(MemoryKey a, MemoryKey e) { return !(a == e); }
    public static bool operator ==(MemoryKey a, MemoryKey e) { return a.Equals(e); }

    public override int GetHashCode()
    { return System.Collections.Generic.EqualityComparer<System.ReadOnlyMemory<System.Byte>>.Default.GetHashCode(data) * -1521134295 + System.Collections.Generic.EqualityComparer<GptHeader>.Default.GetHashCode(header); }

    public override bool Equals(object a)
    { return (a is MemoryKey && Equals((MemoryKey)a)) ? true : false; }

    public bool Equals(MemoryKey a)
    { return System.Collections.Generic.EqualityComparer<System.ReadOnlyMemory<System.Byte>>.Default.Equals(data, a.data) && System.Collections.Generic.EqualityComparer<GptHeader>.Default.Equals(header, a.header) ? true : false; }

    private readonly System.ReadOnlyMemory<System.Byte> data;
    private readonly GptHeader header;

    public MemoryKey(System.ReadOnlyMemory<System.Byte> memory, GptHeader gptHeader)
    {
        data = memory;
        header = gptHeader;
    }
}

[StructLayout(LayoutKind.Auto)]
internal partial struct FileMetadata
{
    public FileMetadata() { this = default; gtd(1); }

    private FileAttributes attributes;
    private DateTime? creationTime;
    private DateTime? lastAccessTime;
    private DateTime? lastWriteTime;
    private long length;
    private int linkCount;
    private long fileIndex;
}

public static class StringResources
{
    private static readonly string[] entries = [ResourceStrings.tds(114894396), ResourceStrings.tds(114909880), ResourceStrings.tds(114909876), ResourceStrings.tds(114909826), ResourceStrings.tds(114909934), ResourceStrings.tds(114909896), ResourceStrings.tds(114909890), ResourceStrings.tds(114909905), ResourceStrings.tds(114909474), ResourceStrings.tds(114909455), ResourceStrings.tds(114909462), ResourceStrings.tds(114909539), ResourceStrings.tds(114909504), ResourceStrings.tds(114909532), ResourceStrings.tds(114909609), ResourceStrings.tds(114909631), ResourceStrings.tds(114909582), ResourceStrings.tds(114909595), ResourceStrings.tds(114909591), ResourceStrings.tds(114909669), ResourceStrings.tds(114909682), ResourceStrings.tds(114909636), ResourceStrings.tds(114909221), ResourceStrings.tds(114909237), ResourceStrings.tds(114909189), ResourceStrings.tds(114909204), ResourceStrings.tds(114909295), ResourceStrings.tds(114909311), ResourceStrings.tds(114909251), ResourceStrings.tds(114909344), ResourceStrings.tds(114909373), ResourceStrings.tds(114909315), ResourceStrings.tds(114909328), ResourceStrings.tds(114909421), ResourceStrings.tds(114909436)];

    private sealed class StringBox
    {
        public string text;
    }

    private sealed class NameBox
    {
        public string name;
    }

    private sealed class ValueBox
    {
        public string value;
    }

    private sealed class CharMemoryBox
    {
        public System.ReadOnlyMemory<char> chars;
    }
}
