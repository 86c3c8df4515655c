/*
 * Declares a Stream subclass for one archive entry. It holds the archive's header, index, record,
 * checksum and keyring objects, encryption material (flag, key, key length, IV), an inner stream,
 * settings, and the entry's name, path, write time and index. Most fields are protected internal,
 * so other code in the assembly can set them; only source and isDisposed are private.
 */
using System;
using System.IO;

internal sealed partial class ArchiveEntryStream : Stream
{
    protected internal ArchiveHeader header;
    protected internal ArchiveEntryState entryState;
    protected internal ArchiveIndex index;
    protected internal ArchiveRecord record;
    protected internal ArchiveChecksum checksum;
    protected internal ArchiveKeyring keyring;
    protected internal bool isEncrypted;
    protected internal byte[] key;
    protected internal int keyLength;
    protected internal byte[] iv;
    protected internal Stream innerStream;
    protected internal ArchiveSettings settings;
    private ByteSource source;
    protected internal string entryName;
    protected internal string entryPath;
    protected internal DateTime lastWriteTime;
    protected internal int entryIndex;
    private bool isDisposed;

    public override bool CanRead { get; }

    public override bool CanSeek { get; }

    public override bool CanWrite { get; }

    public override long Length { get; }

    public override long Position { get; set; }
}
