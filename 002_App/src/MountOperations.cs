using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Facts about a mounted disk's volumes and the host's virtual switches that a new virtual
/// machine is built from.
/// </summary>
internal static class MountOperations
{
    private const uint FILE_READ_ONLY_VOLUME = 0x80000;

    /// <summary>
    /// Hyper-V's built-in NAT switch ("Default Switch") always has this id.
    /// </summary>
    public static readonly Guid DefaultSwitchId = new("c08cb7b8-9b3c-408e-8e30-5e16a3aeb444");

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetVolumeInformationW(string rootPathName, char[] volumeNameBuffer, int volumeNameSize, out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags, char[] fileSystemNameBuffer, int fileSystemNameSize);

    /// <summary>
    /// The name (WMI key) of the switch that a new machine is connected to by default.
    /// </summary>
    public static string GetDefaultSwitchName() => DefaultSwitchId.ToString();

    /// <summary>
    /// Whether the volume that holds the path is mounted read-only.
    /// </summary>
    public static bool IsReadOnlyPath(string path)
        => GetVolumeInformationW(Path.GetPathRoot(path), null, 0, out _, out _, out var flags, null, 0)
            && (flags & FILE_READ_ONLY_VOLUME) != 0;
}
