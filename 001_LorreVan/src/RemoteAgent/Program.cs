using System.Net.Sockets;
using System.IO.Compression;
using DiscUtils.Ntfs;
using DiscUtils.Streams;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Threading.Channels;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using DiscUtils.Partitions;


#pragma warning disable CA1416 // This call site is reachable on all platforms

namespace LorreVan.RemoteAgent;

/// <summary>
/// Information about a physical disk.
/// </summary>
public readonly record struct DiskInfo
{
    /// <summary>
    /// Name of the disk.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Device path of the disk.
    /// </summary>
    public required string DevicePath { get; init; }

    /// <summary>
    /// Model of the disk.
    /// </summary>
    public string? Model { get; init; }

    /// <summary>
    /// Serial number of the disk.
    /// </summary>
    public string? SerialNumber { get; init; }

    /// <summary>
    /// List of mount points of the disk.
    /// </summary>
    public IReadOnlyCollection<string>? MountPoints { get; init; }

    /// <summary>
    /// Size of the disk in bytes.
    /// </summary>
    public required long Size { get; init; }

    /// <summary>
    /// Indicates if the disk is read-only.
    /// </summary>
    public required bool IsReadOnly { get; init; }

    /// <summary>
    /// Indicates if the disk is online.
    /// </summary>
    public required bool IsOnline { get; init; }

    /// <summary>
    /// Indicates if the disk is a system disk.
    /// </summary>
    public required bool IsSystemDisk { get; init; }
}
