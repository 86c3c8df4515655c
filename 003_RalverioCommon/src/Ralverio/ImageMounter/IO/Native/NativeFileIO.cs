using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Ralverio.ImageMounter.IO.Native
{
    /// <summary>
    /// Win32 file, volume and mount-point helpers.
    /// </summary>
    public static partial class NativeFileIO
    {
        internal const uint FSCTL_LOCK_VOLUME = 0x90018;
        internal const uint FSCTL_DISMOUNT_VOLUME = 0x90020;
        internal const uint FSCTL_SET_SPARSE = 0x900C4;
        internal const uint FSCTL_GET_VOLUME_BITMAP = 0x9006F;
        internal const uint IOCTL_DISK_GET_DRIVE_GEOMETRY = 0x70000;
        internal const uint IOCTL_DISK_PERFORMANCE = 0x70020;
        internal const uint IOCTL_DISK_IS_WRITABLE = 0x70024;
        internal const uint IOCTL_DISK_GET_DRIVE_LAYOUT_EX = 0x70050;
        internal const uint IOCTL_DISK_GET_DISK_ATTRIBUTES = 0x700F0;
        internal const uint IOCTL_DISK_UPDATE_PROPERTIES = 0x70140;
        internal const uint IOCTL_DISK_GET_LENGTH_INFO = 0x7405C;
        internal const uint IOCTL_DISK_SET_DISK_ATTRIBUTES = 0x7C0F4;
        internal const uint IOCTL_STORAGE_GET_DEVICE_NUMBER = 0x2D1080;
        internal const uint IOCTL_STORAGE_QUERY_PROPERTY = 0x2D1400;
        internal const uint IOCTL_STORAGE_MANAGE_DATA_SET_ATTRIBUTES = 0x2D9404;
        internal const uint IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 0x560000;
        internal const uint IOCTL_VOLUME_ONLINE = 0x56C008;
        internal const uint IOCTL_VOLUME_OFFLINE = 0x56C00C;

        private const uint FILE_READ_ATTRIBUTES = 0x80;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        private const int ERROR_MORE_DATA = 234;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFileW(string fileName, uint desiredAccess, FileShare shareMode, nint securityAttributes, FileMode creationDisposition, uint flagsAndAttributes, nint templateFile);

        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern unsafe bool DeviceIoControl(SafeFileHandle device, uint ioControlCode, void* inBuffer, int inBufferSize, void* outBuffer, int outBufferSize, out int bytesReturned, nint overlapped);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetVolumePathNamesForVolumeNameW(string volumeName, char[] volumePathNames, int bufferLength, out int returnLength);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetVolumeNameForVolumeMountPointW(string volumeMountPoint, char[] volumeName, int bufferLength);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetVolumeMountPointW(string volumeMountPoint, string volumeName);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFindVolumeHandle FindFirstVolumeW(char[] volumeName, int bufferLength);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FindNextVolumeW(SafeFindVolumeHandle findVolume, char[] volumeName, int bufferLength);

        [DllImport("kernel32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FindVolumeClose(nint findVolume);

        [DllImport("kernel32")]
        private static extern uint GetLogicalDrives();

        [DllImport("kernel32")]
        private static extern nint GetCommandLineW();

        [DllImport("shell32", SetLastError = true)]
        private static extern nint CommandLineToArgvW(nint commandLine, out int numArgs);

        [DllImport("kernel32")]
        private static extern nint LocalFree(nint mem);

        [DllImport("ntdll")]
        private static extern int RtlNtStatusToDosError(int status);

        private sealed class SafeFindVolumeHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            public SafeFindVolumeHandle()
                : base(true)
            {
            }

            protected override bool ReleaseHandle() => FindVolumeClose(handle);
        }

        /// <summary>
        /// Time since the system started.
        /// </summary>
        public static TimeSpan SystemUptime => TimeSpan.FromMilliseconds(Environment.TickCount64);

        /// <summary>
        /// Throws for an NTSTATUS error value (negative); returns success and information values.
        /// </summary>
        public static int NtDllTry(int status)
        {
            if (status < 0)
            {
                throw new Win32Exception(RtlNtStatusToDosError(status));
            }

            return status;
        }

        /// <summary>
        /// Opens a document or web address with the program the shell associates with it.
        /// </summary>
        public static void BrowseTo(string target)
        {
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true })?.Dispose();
        }

        public static long GetFileSize(string path) => new FileInfo(path).Length;

        /// <summary>
        /// The command line this process was started with, split the way the system splits it,
        /// including any host program's own arguments before this program's.
        /// </summary>
        public static string[] GetProcessCommandLineAsArgumentArray()
        {
            var argv = CommandLineToArgvW(GetCommandLineW(), out var count);
            if (argv == 0)
            {
                throw new Win32Exception();
            }

            try
            {
                var args = new string[count];
                for (var i = 0; i < count; i++)
                {
                    args[i] = Marshal.PtrToStringUni(Marshal.ReadIntPtr(argv, i * IntPtr.Size));
                }

                return args;
            }
            finally
            {
                LocalFree(argv);
            }
        }

        /// <summary>
        /// Opens a file, directory or device with backup semantics, so directories and volumes
        /// open too.
        /// </summary>
        public static SafeFileHandle OpenBackupHandle(string path, FileAccess access, FileShare share, FileMode mode)
        {
            var handle = CreateFileW(path, GetDesiredAccess(access), share, 0, mode, FILE_FLAG_BACKUP_SEMANTICS, 0);
            if (handle.IsInvalid)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), path);
            }

            return handle;
        }

        internal static SafeFileHandle OpenDevice(string path, uint desiredAccess) =>
            CreateFileW(path, desiredAccess, FileShare.ReadWrite | FileShare.Delete, 0, FileMode.Open, 0, 0);

        internal static uint GetDesiredAccess(FileAccess access) =>
            ((access & FileAccess.Read) != 0 ? GENERIC_READ : 0) | ((access & FileAccess.Write) != 0 ? GENERIC_WRITE : 0);

        /// <summary>
        /// Whether the path opens at all, without reading or writing it.
        /// </summary>
        public static bool TestFileOpen(string path)
        {
            using var handle = CreateFileW(path, FILE_READ_ATTRIBUTES, FileShare.ReadWrite | FileShare.Delete, 0, FileMode.Open, FILE_FLAG_BACKUP_SEMANTICS, 0);
            return !handle.IsInvalid;
        }

        public static unsafe void SetFileSparseFlag(SafeFileHandle file, bool flag)
        {
            byte setSparse = flag ? (byte)1 : (byte)0;
            if (!DeviceIoControl(file, FSCTL_SET_SPARSE, &setSparse, 1, null, 0, out _, 0))
            {
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// Asks the disk driver to read the partition table again. False when the request fails.
        /// </summary>
        public static unsafe bool UpdateDiskProperties(string devicePath)
        {
            using var device = OpenDevice(devicePath, 0);
            return !device.IsInvalid && DeviceIoControl(device, IOCTL_DISK_UPDATE_PROPERTIES, null, 0, null, 0, out _, 0);
        }

        /// <summary>
        /// The first drive letter from D: on that no drive uses, or '\0' when all are taken.
        /// </summary>
        public static char FindFirstFreeDriveLetter()
        {
            var drives = GetLogicalDrives();
            for (var letter = 'D'; letter <= 'Z'; letter++)
            {
                if ((drives & (1u << (letter - 'A'))) == 0)
                {
                    return letter;
                }
            }

            return '\0';
        }

        public static void SetVolumeMountPoint(string mountPoint, string volumeName)
        {
            if (!SetVolumeMountPointW(mountPoint, volumeName))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), mountPoint);
            }
        }

        /// <summary>
        /// The drive letters and directories where a volume is mounted. The volume may be given by
        /// its \\?\Volume{...}\ name or by any of its mount points.
        /// </summary>
        public static IEnumerable<string> EnumerateVolumeMountPoints(string volumeName)
        {
            if (!volumeName.EndsWith('\\'))
            {
                volumeName += '\\';
            }

            if (!volumeName.StartsWith(@"\\?\Volume", StringComparison.OrdinalIgnoreCase))
            {
                var name = new char[50];
                if (!GetVolumeNameForVolumeMountPointW(volumeName, name, name.Length))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), volumeName);
                }

                volumeName = new string(name).TrimEnd('\0');
            }

            var buffer = new char[512];
            int length;
            while (!GetVolumePathNamesForVolumeNameW(volumeName, buffer, buffer.Length, out length))
            {
                if (Marshal.GetLastWin32Error() != ERROR_MORE_DATA)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), volumeName);
                }

                buffer = new char[length];
            }

            return new string(buffer, 0, length).Split('\0', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// All volumes on the system, as \\?\Volume{...}\ names.
        /// </summary>
        public static IEnumerable<string> EnumerateVolumes()
        {
            var name = new char[50];
            using var find = FindFirstVolumeW(name, name.Length);
            if (find.IsInvalid)
            {
                yield break;
            }

            do
            {
                yield return new string(name).TrimEnd('\0');
                Array.Clear(name);
            }
            while (FindNextVolumeW(find, name, name.Length));
        }

        /// <summary>
        /// The volumes with an extent on the disk at the device path.
        /// </summary>
        public static IEnumerable<string> EnumerateDiskVolumes(string devicePath)
        {
            // The adapter driver's stand-in holds disks that are no devices of this machine, so
            // none of its volumes lie on them.
            if (devicePath.Contains(ScsiAdapterDriver.AdapterPath, StringComparison.Ordinal))
            {
                yield break;
            }

            var diskNumber = GetStorageDeviceNumber(devicePath);
            foreach (var volume in EnumerateVolumes())
            {
                DISK_EXTENT[] extents;
                using (var handle = OpenDevice(volume.TrimEnd('\\'), 0))
                {
                    extents = handle.IsInvalid ? null : GetVolumeDiskExtents(handle);
                }

                if (extents is not null && Array.Exists(extents, extent => extent.DiskNumber == diskNumber))
                {
                    yield return volume;
                }
            }
        }

        /// <summary>
        /// The mount points of every volume on the disk at the device path.
        /// </summary>
        public static IEnumerable<string> EnumerateDiskVolumesMountPoints(string devicePath)
        {
            foreach (var volume in EnumerateDiskVolumes(devicePath))
            {
                foreach (var mountPoint in EnumerateVolumeMountPoints(volume))
                {
                    yield return mountPoint;
                }
            }
        }

        /// <summary>
        /// Takes every volume on the disk offline; with force, each is locked and dismounted
        /// first.
        /// </summary>
        public static unsafe void OfflineDiskVolumes(string devicePath, bool force)
        {
            foreach (var volume in EnumerateDiskVolumes(devicePath))
            {
                using var handle = OpenBackupHandle(volume.TrimEnd('\\'), FileAccess.ReadWrite, FileShare.ReadWrite, FileMode.Open);
                if (force)
                {
                    DeviceIoControl(handle, FSCTL_LOCK_VOLUME, null, 0, null, 0, out _, 0);
                    DeviceIoControl(handle, FSCTL_DISMOUNT_VOLUME, null, 0, null, 0, out _, 0);
                }

                if (!DeviceIoControl(handle, IOCTL_VOLUME_OFFLINE, null, 0, null, 0, out _, 0))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), volume);
                }
            }
        }

        internal static unsafe uint GetStorageDeviceNumber(string devicePath)
        {
            using var handle = OpenDevice(devicePath, 0);
            uint* number = stackalloc uint[3];
            if (handle.IsInvalid || !DeviceIoControl(handle, IOCTL_STORAGE_GET_DEVICE_NUMBER, null, 0, number, 12, out _, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), devicePath);
            }

            return number[1];
        }

        internal static unsafe DISK_EXTENT[] GetVolumeDiskExtents(SafeFileHandle volume)
        {
            for (var count = 1; ; count *= 4)
            {
                var buffer = new byte[8 + count * sizeof(DISK_EXTENT)];
                fixed (byte* ptr = buffer)
                {
                    if (DeviceIoControl(volume, IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS, null, 0, ptr, buffer.Length, out _, 0))
                    {
                        return MemoryMarshal.Cast<byte, DISK_EXTENT>(buffer.AsSpan(8, *(int*)ptr * sizeof(DISK_EXTENT))).ToArray();
                    }
                }

                var error = Marshal.GetLastWin32Error();
                if (error != ERROR_MORE_DATA && error != ERROR_INSUFFICIENT_BUFFER)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs the system's chkdsk on a volume (with fix, dismounting it first and repairing) and
        /// returns its exit code: 0 clean, 1 errors found and fixed, higher values failures.
        /// </summary>
        public static async Task<int> ChkdskAsync(string volume, bool fix)
        {
            var startInfo = new ProcessStartInfo(Path.Join(Environment.SystemDirectory, "chkdsk.exe"))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };

            startInfo.ArgumentList.Add(volume);
            if (fix)
            {
                startInfo.ArgumentList.Add("/X");
            }

            using var process = Process.Start(startInfo);
            await process.WaitForExitAsync().ConfigureAwait(false);
            return process.ExitCode;
        }
    }
}
