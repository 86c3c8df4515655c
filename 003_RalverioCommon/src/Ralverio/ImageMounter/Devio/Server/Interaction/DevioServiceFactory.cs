using System;
using System.Collections.Generic;
using System.IO;

namespace Ralverio.ImageMounter.Devio.Server.Interaction;

/// <summary>
/// Chooses how an image file is opened (its provider) and which access modes a mount of it offers.
/// </summary>
public static partial class DevioServiceFactory
{
    /// <summary>
    /// Library that reads the image format.
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Raw image, read as a plain file.
        /// </summary>
        None,
        DiscUtils,
        MultiPartRaw,
        LibEwf,
        LibQcow,
        LibAFF4
    }

    /// <summary>
    /// How a mounted image is accessed: as a raw block device, with an overlay that takes the
    /// writes, or through its file system.
    /// </summary>
    public enum VirtualDiskAccess
    {
        ReadOnly,
        ReadWriteOriginal,
        ReadWriteOverlay,
        ReadOnlyFileSystem,
        ReadWriteFileSystem
    }

    /// <summary>
    /// Access modes that the provider itself supports for the image. Write modes need a provider
    /// that can write the format and an image file that is not marked read-only. An overlay is the
    /// caller's own addition and is not listed here.
    /// </summary>
    public static IEnumerable<VirtualDiskAccess> GetSupportedVirtualDiskAccess(ProviderType provider, string imagePath)
    {
        var writable = provider is ProviderType.None or ProviderType.MultiPartRaw or ProviderType.DiscUtils
            && !(File.Exists(imagePath) && File.GetAttributes(imagePath).HasFlag(FileAttributes.ReadOnly));

        yield return VirtualDiskAccess.ReadOnly;

        if (writable)
        {
            yield return VirtualDiskAccess.ReadWriteOriginal;
        }

        yield return VirtualDiskAccess.ReadOnlyFileSystem;

        if (writable)
        {
            yield return VirtualDiskAccess.ReadWriteFileSystem;
        }
    }
}
