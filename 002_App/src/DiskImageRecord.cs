using DiscUtils;
using System.Collections.Generic;
using System.IO;

internal sealed record DiskImageRecord(int Index, string SourceFileName, Stream Stream, DiscFileSystem Disk, IReadOnlyCollection<FileEntry> Files, IReadOnlyCollection<LookupKey> Keys);
