using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiscUtils;
using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.IO.Streams;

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

    /// <summary>
    /// The provider's image as a stream in whole sectors of the provider, writable only when
    /// <paramref name="access"/> asks for writes. The provider stays open with the stream.
    /// </summary>
    public static Stream OpenImageAsStream(IDevioProvider provider, FileAccess access) =>
        new AligningStream(new DevioDirectStream(provider, false), (int)provider.SectorSize, !access.HasFlag(FileAccess.Write), true);

    /// <summary>
    /// Opens an image in a format that DiscUtils knows by its extension, else as a raw image.
    /// </summary>
    public static VirtualDisk GetDiscUtilsVirtualDisk(string imagePath, FileAccess access)
    {
        var extension = Path.GetExtension(imagePath).TrimStart('.');

        if (VirtualDiskManager.SupportedDiskFormats.Contains(extension, StringComparer.OrdinalIgnoreCase))
        {
            return VirtualDisk.OpenDisk(imagePath, access)
                ?? throw new NotSupportedException($"Cannot open image file '{imagePath}'");
        }

        var share = access.HasFlag(FileAccess.Write) ? FileShare.Read : FileShare.ReadWrite | FileShare.Delete;
        return new DiscUtils.Raw.Disk(new FileStream(imagePath, FileMode.Open, access, share), DiscUtils.Streams.Ownership.Dispose);
    }
}
