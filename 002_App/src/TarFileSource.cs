using System;
using System.IO;
using System.IO.Compression;

using DiscUtils.Archives;
using DiscUtils.Compression;

internal sealed partial class TarFileSource : ArchiveBase, IDisposable
{
    private readonly Stream stream;
    private bool disposed;
    private readonly string fullName;
    private readonly string name;

    public TarFileSource(string fileSystemName, Stream toCopy)
    {
        stream = toCopy;
        var info = new FileInfo(fileSystemName);
        fullName = info.FullName;
        name = info.Name;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private sealed partial class TarEntryInfo : EntryBase
    {
        private readonly TarFileData record;
        private readonly FileAttributes attributes;
        private readonly string name;
        private readonly string fullPath;

        internal TarEntryInfo(TarFileSource fileSystem, TarFileData record)
        {
            this.record = record;
            name = record.Name.Replace('/', '\\');
            fullPath = Path.Join(fileSystem.GetRootPath(), GetName());
            attributes = FileAttributes.None;
            if (((int)record.Header.FileMode & 256) != 256)
            {
                attributes = GetAttributes() | FileAttributes.ReadOnly;
            }
            if (string.IsNullOrWhiteSpace(record.Name) || record.Name.EndsWith('/'))
            {
                attributes = GetAttributes() | FileAttributes.Directory;
            }
        }
    }
}
