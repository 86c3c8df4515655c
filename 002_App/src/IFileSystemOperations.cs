/*
 * Contract for the file system callbacks, one method per operation, each keyed by a file name
 * where a file is involved. Every method takes an IStatusFlags value as its last argument. All
 * except Cleanup and CloseFile return an NtStatusCode, so failures are reported as status values
 * rather than exceptions. Results such as byte counts, entries and volume details come back
 * through out parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

internal interface IFileSystemOperations
{
    /// <summary>
    /// Access uses the native NativeFileAccess type, while share, mode, options and attributes use
    /// the .NET System.IO enums.
    /// </summary>
    NtStatusCode CreateFile(string fileName, NativeFileAccess access, FileShare share, FileMode mode, FileOptions options, FileAttributes attributes, IStatusFlags info);

    void Cleanup(string fileName, IStatusFlags info);

    void CloseFile(string fileName, IStatusFlags info);

    /// <summary>
    /// Data is read at the given offset into the caller's buffer, and the count comes back through
    /// bytesRead.
    /// </summary>
    NtStatusCode ReadFile(string fileName, byte[] buffer, out int bytesRead, long offset, IStatusFlags info);

    NtStatusCode WriteFile(string fileName, byte[] buffer, out int bytesWritten, long offset, IStatusFlags info);

    NtStatusCode FlushFileBuffers(string fileName, IStatusFlags info);

    NtStatusCode GetFileInformation(string fileName, out FileEntry fileInfo, IStatusFlags info);

    /// <summary>
    /// FindFilesWithPattern is the same listing narrowed by a search pattern.
    /// </summary>
    NtStatusCode FindFiles(string fileName, out IList<FileEntry> files, IStatusFlags info);

    NtStatusCode FindFilesWithPattern(string fileName, string searchPattern, out IList<FileEntry> files, IStatusFlags info);

    NtStatusCode SetFileAttributes(string fileName, FileAttributes attributes, IStatusFlags info);

    /// <summary>
    /// Each time is nullable, so a caller can pass some times and null for others.
    /// </summary>
    NtStatusCode SetFileTime(string fileName, DateTime? creationTime, DateTime? lastAccessTime, DateTime? lastWriteTime, IStatusFlags info);

    NtStatusCode DeleteFile(string fileName, IStatusFlags info);

    NtStatusCode DeleteDirectory(string fileName, IStatusFlags info);

    /// <summary>
    /// The replace flag says whether an existing target name may be overwritten.
    /// </summary>
    NtStatusCode MoveFile(string oldName, string newName, bool replace, IStatusFlags info);

    NtStatusCode SetEndOfFile(string fileName, long length, IStatusFlags info);

    NtStatusCode SetAllocationSize(string fileName, long length, IStatusFlags info);

    NtStatusCode LockFile(string fileName, long offset, long length, IStatusFlags info);

    NtStatusCode UnlockFile(string fileName, long offset, long length, IStatusFlags info);

    /// <summary>
    /// Takes no file name; the three byte counts describe the whole volume.
    /// </summary>
    NtStatusCode GetDiskFreeSpace(out long freeBytesAvailable, out long totalNumberOfBytes, out long totalNumberOfFreeBytes, IStatusFlags info);

    NtStatusCode GetVolumeInformation(out string volumeLabel, out VolumeFeatures features, out string fileSystemName, out uint maximumComponentLength, IStatusFlags info);

    /// <summary>
    /// AccessControlSections selects which parts of the security descriptor are read or written.
    /// </summary>
    NtStatusCode GetFileSecurity(string fileName, out FileSystemSecurity security, AccessControlSections sections, IStatusFlags info);

    NtStatusCode SetFileSecurity(string fileName, FileSystemSecurity security, AccessControlSections sections, IStatusFlags info);

    NtStatusCode Mounted(string mountPoint, IStatusFlags info);

    /// <summary>
    /// Unlike Mounted, which receives the mount point, this takes only the status flags.
    /// </summary>
    NtStatusCode Unmounted(IStatusFlags info);

    /// <summary>
    /// Streams are listed as FileEntry items, in the same shape as FindFiles.
    /// </summary>
    NtStatusCode FindStreams(string fileName, out IList<FileEntry> streams, IStatusFlags info);
}
