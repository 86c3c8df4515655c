using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Ralverio.ImageMounter.IO.Native
{
    public static partial class NativeFileIO
    {
        private const int SystemExtendedHandleInformation = 64;
        private const int ObjectNameInformation = 1;
        private const int ObjectTypeInformation = 2;
        private const int STATUS_INFO_LENGTH_MISMATCH = unchecked((int)0xC0000004);
        private const uint PROCESS_DUP_HANDLE = 0x40;
        private const uint DUPLICATE_SAME_ACCESS = 0x2;

        [DllImport("ntdll")]
        private static extern unsafe int NtQuerySystemInformation(int systemInformationClass, void* systemInformation, int systemInformationLength, out int returnLength);

        [DllImport("ntdll")]
        private static extern unsafe int NtQueryObject(nint handle, int objectInformationClass, void* objectInformation, int objectInformationLength, out int returnLength);

        [DllImport("kernel32", SetLastError = true)]
        private static extern SafeProcessHandle OpenProcess(uint desiredAccess, [MarshalAs(UnmanagedType.Bool)] bool inheritHandle, int processId);

        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DuplicateHandle(SafeProcessHandle sourceProcess, nint sourceHandle, nint targetProcess, out nint targetHandle, uint desiredAccess, [MarshalAs(UnmanagedType.Bool)] bool inheritHandle, uint options);

        [DllImport("kernel32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseHandle(nint handle);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int QueryDosDeviceW(string deviceName, char[] targetPath, int max);

        /// <summary>
        /// An open file handle in some process, with its object name.
        /// </summary>
        public sealed class HandleTableEntryInformation(SystemHandleTableEntryInformation handleTableEntry, string objectName, string processName)
        {
            public SystemHandleTableEntryInformation HandleTableEntry { get; } = handleTableEntry;

            public string ObjectName { get; } = objectName;

            public int ProcessId => (int)HandleTableEntry.UniqueProcessId;

            public string ProcessName { get; } = processName;
        }

        /// <summary>
        /// When (system uptime) the object name query in progress started, or zero when none is
        /// in progress. A name query can hang on some handles; callers watch this to tell.
        /// </summary>
        public static TimeSpan LastObjectNameQueryTime { get; private set; }

        /// <summary>
        /// The handle whose name query is in progress, or null.
        /// </summary>
        public static SystemHandleTableEntryInformation? LastObjectNameQueryHandleTableEntry { get; private set; }

        /// <summary>
        /// Waits until the disk's read and write counters stay still over the given number of
        /// one-second checks, or until the timeout, then lists the file handles that are open
        /// on the disk or on its volumes, in any process.
        /// </summary>
        public static async Task<HandleTableEntryInformation[]> WaitForDiskIoIdleAsync(string devicePath, int iterations, TimeSpan? timeout, CancellationToken cancellationToken)
        {
            var elapsed = Stopwatch.StartNew();
            (long, long)? last = null;
            for (var idle = 0; idle < iterations && !(elapsed.Elapsed >= timeout); )
            {
                await Task.Delay(1000, cancellationToken).ConfigureAwait(false);
                var counters = GetDiskIoCounters(devicePath);
                if (counters is null)
                {
                    break;
                }

                idle = counters == last ? idle + 1 : 0;
                last = counters;
            }

            var deviceNames = EnumerateDiskVolumes(devicePath)
                .Append(devicePath)
                .Select(GetNtDeviceName)
                .Where(name => name is not null)
                .ToArray();

            return await Task.Run(() => EnumerateFileHandles()
                .Where(entry => deviceNames.Any(name => entry.ObjectName.Equals(name, StringComparison.OrdinalIgnoreCase)
                    || entry.ObjectName.StartsWith(name + '\\', StringComparison.OrdinalIgnoreCase)))
                .ToArray(), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Bytes read and written so far (IOCTL_DISK_PERFORMANCE), or null when the disk does
        /// not count them.
        /// </summary>
        private static unsafe (long, long)? GetDiskIoCounters(string devicePath)
        {
            using var handle = OpenDevice(devicePath, 0);
            long* performance = stackalloc long[11];
            return !handle.IsInvalid && DeviceIoControl(handle, IOCTL_DISK_PERFORMANCE, null, 0, performance, 88, out _, 0)
                ? (performance[0], performance[1])
                : null;
        }

        /// <summary>
        /// The NT object name behind a \\?\ or \\.\ device or volume path, e.g.
        /// \Device\HarddiskVolume3.
        /// </summary>
        private static string GetNtDeviceName(string path)
        {
            var target = new char[1024];
            var length = QueryDosDeviceW(path.TrimEnd('\\')[4..], target, target.Length);
            return length > 0 ? new string(target).Split('\0')[0] : null;
        }

        private static unsafe string QueryObjectString(nint handle, int informationClass)
        {
            var buffer = new byte[8192];
            fixed (byte* ptr = buffer)
            {
                if (NtQueryObject(handle, informationClass, ptr, buffer.Length, out _) < 0)
                {
                    return null;
                }

                // Both results start with a UNICODE_STRING: Length, MaximumLength, Buffer.
                return new string((char*)*(nint*)(ptr + IntPtr.Size), 0, *(ushort*)ptr / 2);
            }
        }

        private static unsafe SystemHandleTableEntryInformation[] QuerySystemHandleTable()
        {
            for (var size = 1 << 20; ; size *= 2)
            {
                var buffer = new byte[size];
                int status;
                fixed (byte* ptr = buffer)
                {
                    status = NtQuerySystemInformation(SystemExtendedHandleInformation, ptr, size, out _);
                }

                if (status != STATUS_INFO_LENGTH_MISMATCH)
                {
                    NtDllTry(status);
                    var count = (int)MemoryMarshal.Read<nint>(buffer);
                    return MemoryMarshal.Cast<byte, SystemHandleTableEntryInformation>(buffer.AsSpan(2 * IntPtr.Size)).Slice(0, count).ToArray();
                }
            }
        }

        /// <summary>
        /// Every file handle in the system whose name can be read.
        /// </summary>
        private static IEnumerable<HandleTableEntryInformation> EnumerateFileHandles()
        {
            var entries = QuerySystemHandleTable();

            var processes = new Dictionary<nint, SafeProcessHandle>();
            try
            {
                foreach (var entry in entries)
                {
                    if (!processes.TryGetValue(entry.UniqueProcessId, out var process))
                    {
                        process = OpenProcess(PROCESS_DUP_HANDLE, false, (int)entry.UniqueProcessId);
                        processes.Add(entry.UniqueProcessId, process);
                    }

                    if (process.IsInvalid
                        || !DuplicateHandle(process, entry.HandleValue, -1, out var handle, 0, false, DUPLICATE_SAME_ACCESS))
                    {
                        continue;
                    }

                    string name;
                    try
                    {
                        if (QueryObjectString(handle, ObjectTypeInformation) != "File")
                        {
                            continue;
                        }

                        LastObjectNameQueryHandleTableEntry = entry;
                        LastObjectNameQueryTime = SystemUptime;
                        name = QueryObjectString(handle, ObjectNameInformation);
                    }
                    finally
                    {
                        LastObjectNameQueryTime = TimeSpan.Zero;
                        LastObjectNameQueryHandleTableEntry = null;
                        CloseHandle(handle);
                    }

                    if (!string.IsNullOrEmpty(name))
                    {
                        string processName;
                        try
                        {
                            using var owner = Process.GetProcessById((int)entry.UniqueProcessId);
                            processName = owner.ProcessName;
                        }
                        catch (ArgumentException)
                        {
                            processName = null;
                        }

                        yield return new HandleTableEntryInformation(entry, name, processName);
                    }
                }
            }
            finally
            {
                foreach (var process in processes.Values)
                {
                    process.Dispose();
                }
            }
        }
    }
}
