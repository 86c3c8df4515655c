/*
 * Holds the settings for one virtual disk source as an immutable record, whose optional members
 * default to null, no boot emulation and read-only file-system access.
 */
using System;
using System.IO;
using DiscUtils;
using DiscUtils.Iso9660;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

/// <summary>
/// As a positional record, two instances are equal when all seven members compare equal by their
/// own Equals.
/// </summary>
public sealed record DiskSourceOptions
    (System.IO.FileSystemInfo VirtualDiskFile, string PassPhraseString = null,
    BootDeviceEmulation BootDeviceEmulation = BootDeviceEmulation.NoEmulation,
    VirtualDiskAccess Access = VirtualDiskAccess.ReadOnlyFileSystem, Func<Stream> CreateVirtualDisk = null,
    FileSystemParameters FileSystemParameters = null, string MountPoint = null);
