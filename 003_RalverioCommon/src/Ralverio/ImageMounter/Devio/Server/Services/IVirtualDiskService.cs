using System;
using System.IO;

namespace Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>
/// A virtual disk that the program has mounted or taken over, and can open and remove.
/// </summary>
public interface IVirtualDiskService : IDisposable
{
    bool IsDisposed { get; }

    bool HasDiskDevice { get; }

    Stream OpenDiskStream(FileAccess access);

    Stream OpenVolumeStream(string volumeName, FileAccess access);

    string GetDiskDeviceName();

    /// <summary>
    /// Removes the disk even where its volumes are in use.
    /// </summary>
    void RemoveDevice();

    /// <summary>
    /// Removes the disk only where its volumes can be taken offline; else throws and leaves it.
    /// </summary>
    void RemoveDeviceSafe();
}
