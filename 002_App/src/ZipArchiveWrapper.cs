using System;
using System.IO;
using System.IO.Compression;

internal sealed partial class ZipArchiveWrapper(ZipArchive zip, string filename) : ArchiveBase, IDisposable
{
    private ZipArchive archive = zip;

    private bool disposed;

    private readonly string path = filename;

    private readonly string fileName = Path.GetFileName(filename);

    public void Dispose()
    {
        __n65bb2e7d9d5a0b0de732f87c(true);
        GC.SuppressFinalize(this);
    }

    private sealed partial class ZipEntryFile : EntryBase
    {
        private readonly ZipArchiveEntry entry;

        private readonly ZipArchiveWrapper owner;

        private readonly string entryPath;

        private readonly string fullPath;

        private readonly FileAttributes attributes;

        internal ZipEntryFile(ZipArchiveEntry entry, ZipArchiveWrapper disk)
        {
            this.entry = entry;
            owner = disk;
            entryPath = pkg().FullName.Replace('/', '\\');
            fullPath = Path.Join(aizq().__n4b19b4d3c904b98569533721(),
                                 __n7ba339a94dcb78547761f686());

            if (__n7ba339a94dcb78547761f686().EndsWith('\\'))
            {
                attributes = __ne2f8b4633b660889d888bbac() | FileAttributes.Directory;
            }
        }
    }
}
