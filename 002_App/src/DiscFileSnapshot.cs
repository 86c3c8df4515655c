using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DiscUtils;
using FileSystemInfo = DiscUtils.FileSystemInfo;

internal readonly partial struct DiscFileSnapshot : IEquatable<DiscFileSnapshot>
{
    private readonly Stream stream;
    private readonly FileSystemInfo fileSystemInfo;
    private readonly DiscFileSystem fileSystem;
    private readonly IReadOnlyCollection<FileEntry> entries;
    private readonly IReadOnlyCollection<LookupKey> lookupKeys;

    public DiscFileSnapshot(Stream stream, FileSystemInfo fileSystemInfo, DiscFileSystem discFileSystem, IReadOnlyCollection<FileEntry> achSummaries, IReadOnlyCollection<LookupKey> hashableFiles)
    {
        this.stream = stream;
        this.fileSystemInfo = fileSystemInfo;
        fileSystem = discFileSystem;
        entries = achSummaries;
        lookupKeys = hashableFiles;
    }

    public override string ToString()
    {
        var sb = new StringBuilder(ResourceStrings.GetString(114819390));

        sb.Append(ResourceStrings.GetString(114895292));

        if (PrintMembers(sb))
            sb.Append(' ');

        sb.Append('}');
        return sb.ToString();
    }
    public static bool operator !=(DiscFileSnapshot left, DiscFileSnapshot right) => !(left == right);
    public static bool operator ==(DiscFileSnapshot left, DiscFileSnapshot right) => left.Equals(right);
    public override int GetHashCode() => 
        (((((EqualityComparer<Stream>.Default.GetHashCode(stream)) * -1521134295 + EqualityComparer<FileSystemInfo>.Default.GetHashCode(fileSystemInfo)) * -1521134295 + EqualityComparer<DiscFileSystem>.Default.GetHashCode(fileSystem)) * -1521134295 + EqualityComparer<IReadOnlyCollection<FileEntry>>.Default.GetHashCode(entries)) * -1521134295 + EqualityComparer<IReadOnlyCollection<LookupKey>>.Default.GetHashCode(lookupKeys));
    public override bool Equals(object obj) => obj is DiscFileSnapshot other && Equals(other);

    public bool Equals(DiscFileSnapshot other)
    {
        return EqualityComparer<Stream>.Default.Equals(stream, other.stream) &&
               EqualityComparer<FileSystemInfo>.Default.Equals(fileSystemInfo, other.fileSystemInfo) &&
               EqualityComparer<DiscFileSystem>.Default.Equals(fileSystem, other.fileSystem) &&
               EqualityComparer<IReadOnlyCollection<FileEntry>>.Default.Equals(entries, other.entries) &&
               EqualityComparer<IReadOnlyCollection<LookupKey>>.Default.Equals(lookupKeys, other.lookupKeys);
    }

    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append($"Stream = {stream}, FileSystemInfo = {fileSystemInfo}, FileSystem = {fileSystem}, Entries = {entries}, LookupKeys = {lookupKeys}");
        return true;
    }
}
