/*
 * Adapts a DiscUtils IFileSystem on Windows by turning the mount option flags and the concrete
 * file system type into fixed read-only, case-sensitivity, native-metadata and execute settings at
 * construction. A file system that cannot write forces read-only whatever options were requested.
 * Unix file systems, and virtual ones configured as case-sensitive, switch name comparison to
 * ordinal. Access checking is rejected with an exception, while hidden-as-normal and leave-open
 * are applied through their setters. Dispose delegates to the disposing overload and then
 * suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using DiscUtils;
using DiscUtils.VirtualFileSystem;

[SupportedOSPlatform("windows")]
internal sealed partial class DiscFileSystemAdapter : ConnectionOptions, IDisposable
{
    [Serializable]
    private sealed class FilterCache
    {
        public static readonly FilterCache Instance = new FilterCache();

        public static Func<DiscFileSystemInfo, bool> VisibleEntryFilter;

        public static Func<DiscFileSystemInfo, bool> HiddenEntryFilter;
    }

    private sealed class FileOperationContext
    {
        public IWindowsFileSystem FileSystem;

        public DiscFileSystemAdapter Owner;

        public string SourcePath;

        public string TargetPath;
    }

    private sealed class EntryContext
    {
        public DiscFileSystemInfo Entry;

        public FileOperationContext Context;
    }

    private static readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

    private readonly IFileSystem fileSystem;

    private readonly InMemoryStorage storage = new InMemoryStorage();

    /// <summary>
    /// Defaults to case-insensitive ordinal comparison; the constructor replaces it with Ordinal
    /// only in the same branch that sets caseSensitive, so the two always agree.
    /// </summary>
    private readonly StringComparison nameComparison = StringComparison.OrdinalIgnoreCase;

    private EventHandler<LogEventArgs> logHandler;

    private readonly List<KeyValuePair<string, string>> aliases = new List<KeyValuePair<string, string>>();

    private FileSecurity fileSecurity;

    private DirectorySecurity directorySecurity;

    private readonly bool caseSensitive;

    private readonly bool nativeMetadata;

    private readonly bool readOnly;

    private readonly bool blockExecute;

    private bool hiddenAsNormal;

    private bool leaveOpen;

    private bool disposed;

    public DiscFileSystemAdapter(IFileSystem fileSystem, MountOptions2 options)
    {
        ArgumentNullException.ThrowIfNull(fileSystem, ResourceStrings.GetString(114850196));
        this.fileSystem = fileSystem;
        if (!fileSystem.CanWrite)
        {
            // Adding the flag to options means the ReadOnly check below handles it exactly like a
            // flag the caller requested.
            options |= MountOptions2.ReadOnly;
        }

        if ((options & MountOptions2.ReadOnly) == MountOptions2.ReadOnly)
        {
            readOnly = true;
        }

        if (fileSystem is IWindowsFileSystem || fileSystem is IUnixFileSystem)
        {
            // Either native interface marks metadata as natively available; any other file system
            // type leaves nativeMetadata false.
            nativeMetadata = true;
        }

        if (fileSystem is IUnixFileSystem
            || (fileSystem is VirtualFileSystem virtualFileSystem && virtualFileSystem.Options.CaseSensitive))
        {
            nameComparison = StringComparison.Ordinal;
            caseSensitive = true;
        }

        if ((options & MountOptions2.BlockExecute) == MountOptions2.BlockExecute)
        {
            blockExecute = true;
        }

        if ((options & MountOptions2.AccessCheck) == MountOptions2.AccessCheck)
        {
            // Thrown after the earlier fields are set but before the setters below run, so
            // requesting AccessCheck makes construction fail outright.
            throw new NotImplementedException(ResourceStrings.GetString(114850277));
        }

        if ((options & MountOptions2.HiddenAsNormal) == MountOptions2.HiddenAsNormal)
        {
            SetHiddenAsNormal(true);
        }

        if ((options & MountOptions2.LeaveOpen) == MountOptions2.LeaveOpen)
        {
            SetLeaveOpen(true);
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
