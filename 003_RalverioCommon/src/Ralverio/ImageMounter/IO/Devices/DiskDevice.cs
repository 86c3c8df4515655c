using Microsoft.Win32.SafeHandles;
using Ralverio.ImageMounter.IO.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Ralverio.ImageMounter.IO.Devices
{
    /// <summary>
    /// An open disk or volume device, with the disk IOCTLs the program uses. Queries that the
    /// device refuses give null rather than an exception.
    /// </summary>
    public partial class DiskDevice : IDisposable
    {
        private const ulong DISK_ATTRIBUTE_OFFLINE = 0x1;
        private const ulong DISK_ATTRIBUTE_READ_ONLY = 0x2;

        private Stream rawDiskStream;

        public DiskDevice(string devicePath, FileAccess accessMode)
        {
            DevicePath = devicePath;
            AccessMode = accessMode;
            SafeFileHandle = NativeFileIO.OpenBackupHandle(devicePath, accessMode, FileShare.ReadWrite | FileShare.Delete, FileMode.Open);
        }

        public string DevicePath { get; }

        public FileAccess AccessMode { get; }

        public SafeFileHandle SafeFileHandle { get; }

        private unsafe bool Control(uint ioControlCode, void* input, int inputSize, void* output, int outputSize) =>
            NativeFileIO.DeviceIoControl(SafeFileHandle, ioControlCode, input, inputSize, output, outputSize, out _, 0);

        private unsafe byte[] ControlGrowing(uint ioControlCode, void* input, int inputSize, int size)
        {
            for (; ; size *= 4)
            {
                var buffer = new byte[size];
                fixed (byte* ptr = buffer)
                {
                    if (NativeFileIO.DeviceIoControl(SafeFileHandle, ioControlCode, input, inputSize, ptr, size, out var returned, 0))
                    {
                        return buffer.AsSpan(0, returned).ToArray();
                    }
                }

                var error = Marshal.GetLastWin32Error();
                if (error is not 122 and not 234 || size > 1 << 28)
                {
                    return null;
                }
            }
        }

        public unsafe DISK_GEOMETRY? Geometry
        {
            get
            {
                DISK_GEOMETRY geometry;
                return Control(NativeFileIO.IOCTL_DISK_GET_DRIVE_GEOMETRY, null, 0, &geometry, sizeof(DISK_GEOMETRY)) ? geometry : null;
            }
        }

        public unsafe long? DiskSize
        {
            get
            {
                long length;
                return Control(NativeFileIO.IOCTL_DISK_GET_LENGTH_INFO, null, 0, &length, sizeof(long)) ? length : null;
            }
        }

        public unsafe bool IsDiskWritable => Control(NativeFileIO.IOCTL_DISK_IS_WRITABLE, null, 0, null, 0);

        public unsafe DriveLayoutInformationEx DriveLayoutEx
        {
            get
            {
                var buffer = ControlGrowing(NativeFileIO.IOCTL_DISK_GET_DRIVE_LAYOUT_EX, null, 0, 48 + 16 * sizeof(PARTITION_INFORMATION_EX));
                if (buffer is null)
                {
                    return null;
                }

                var layout = MemoryMarshal.Read<DRIVE_LAYOUT_INFORMATION_EX>(buffer);
                var partitions = MemoryMarshal.Cast<byte, PARTITION_INFORMATION_EX>(buffer.AsSpan(48, layout.PartitionCount * sizeof(PARTITION_INFORMATION_EX))).ToArray();
                return new DriveLayoutInformationEx(layout, Array.AsReadOnly(partitions));
            }
        }

        /// <summary>
        /// The disk ranges of a volume device.
        /// </summary>
        public DISK_EXTENT[] VolumeDiskExtents => NativeFileIO.GetVolumeDiskExtents(SafeFileHandle);

        private unsafe ulong? DiskAttributes
        {
            get
            {
                // GET_DISK_ATTRIBUTES: Version, Reserved1, Attributes.
                ulong* attributes = stackalloc ulong[2];
                return Control(NativeFileIO.IOCTL_DISK_GET_DISK_ATTRIBUTES, null, 0, attributes, 16) ? attributes[1] : null;
            }
        }

        private unsafe void SetDiskAttribute(ulong attribute, bool value)
        {
            // SET_DISK_ATTRIBUTES: Version (its size, 40), Persist, Attributes, AttributesMask,
            // Reserved2.
            byte* input = stackalloc byte[40];
            new Span<byte>(input, 40).Clear();
            *(uint*)input = 40;
            *(ulong*)(input + 8) = value ? attribute : 0;
            *(ulong*)(input + 16) = attribute;
            if (!Control(NativeFileIO.IOCTL_DISK_SET_DISK_ATTRIBUTES, input, 40, null, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), DevicePath);
            }
        }

        public bool? DiskPolicyOffline
        {
            get => DiskAttributes is { } attributes ? (attributes & DISK_ATTRIBUTE_OFFLINE) != 0 : null;
            set => SetDiskAttribute(DISK_ATTRIBUTE_OFFLINE, value.GetValueOrDefault());
        }

        public bool? DiskPolicyReadOnly
        {
            get => DiskAttributes is { } attributes ? (attributes & DISK_ATTRIBUTE_READ_ONLY) != 0 : null;
            set => SetDiskAttribute(DISK_ATTRIBUTE_READ_ONLY, value.GetValueOrDefault());
        }

        /// <summary>
        /// Brings a volume device online (false) or takes it offline (true).
        /// </summary>
        public unsafe void SetVolumeOffline(bool offline)
        {
            if (!Control(offline ? NativeFileIO.IOCTL_VOLUME_OFFLINE : NativeFileIO.IOCTL_VOLUME_ONLINE, null, 0, null, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), DevicePath);
            }
        }

        public IEnumerable<string> EnumerateDiskVolumes() => NativeFileIO.EnumerateDiskVolumes(DevicePath);

        /// <summary>
        /// A stream over the whole device. Its length is the device size, which a file stream
        /// over a device handle does not report.
        /// </summary>
        public Stream GetRawDiskStream() => rawDiskStream ??= new DiskStream(SafeFileHandle, AccessMode, DiskSize ?? 0);

        private sealed class DiskStream(SafeFileHandle handle, FileAccess access, long length) : FileStream(handle, access, 1)
        {
            public override long Length => length;
        }

        /// <summary>
        /// Whether the first sector holds boot code: an MBR signature and a boot code area that
        /// is not all zeros.
        /// </summary>
        public bool HasValidBootCode
        {
            get
            {
                var sector = new byte[Geometry?.BytesPerSector is > 512 and var size ? size : 512];
                if (RandomAccess.Read(SafeFileHandle, sector, 0) < 512)
                {
                    return false;
                }

                return sector[510] == 0x55 && sector[511] == 0xAA && sector.AsSpan(0, 440).IndexOfAnyExcept((byte)0) >= 0;
            }
        }

        /// <summary>
        /// Vendor, product, revision and serial number (IOCTL_STORAGE_QUERY_PROPERTY,
        /// StorageDeviceProperty).
        /// </summary>
        public unsafe StorageStandardProperties? StorageStandardProperties
        {
            get
            {
                // STORAGE_PROPERTY_QUERY: PropertyId 0 (device), QueryType 0 (standard).
                uint* query = stackalloc uint[3] { 0, 0, 0 };
                var buffer = ControlGrowing(NativeFileIO.IOCTL_STORAGE_QUERY_PROPERTY, query, 12, 1024);
                if (buffer is null || buffer.Length < 36)
                {
                    return null;
                }

                string At(int offsetPosition)
                {
                    var offset = BitConverter.ToInt32(buffer, offsetPosition);
                    if (offset <= 0 || offset >= buffer.Length)
                    {
                        return null;
                    }

                    var text = buffer.AsSpan(offset);
                    var end = text.IndexOf((byte)0);
                    return Encoding.ASCII.GetString(end < 0 ? text : text[..end]).Trim();
                }

                return new StorageStandardProperties(At(12), At(16), At(20), At(24));
            }
        }

        /// <summary>
        /// Whether the device accepts trim requests (StorageDeviceTrimProperty).
        /// </summary>
        public unsafe bool? TrimEnabled
        {
            get
            {
                // STORAGE_PROPERTY_QUERY: PropertyId 8 (trim), QueryType 0. DEVICE_TRIM_DESCRIPTOR:
                // Version, Size, TrimEnabled.
                uint* query = stackalloc uint[3] { 8, 0, 0 };
                byte* descriptor = stackalloc byte[12];
                return Control(NativeFileIO.IOCTL_STORAGE_QUERY_PROPERTY, query, 12, descriptor, 12) ? descriptor[8] != 0 : null;
            }
        }

        /// <summary>
        /// Tells the device that a byte range holds no data (DeviceDsmAction_Trim).
        /// </summary>
        public unsafe void TrimRange(long startingOffset, ulong lengthInBytes)
        {
            // DEVICE_MANAGE_DATA_SET_ATTRIBUTES (28 bytes), then one DEVICE_DATA_SET_RANGE at
            // offset 32.
            byte* input = stackalloc byte[48];
            new Span<byte>(input, 48).Clear();
            var header = (uint*)input;
            header[0] = 28;
            header[1] = 1;
            header[5] = 32;
            header[6] = 16;
            *(long*)(input + 32) = startingOffset;
            *(ulong*)(input + 40) = lengthInBytes;
            if (!Control(NativeFileIO.IOCTL_STORAGE_MANAGE_DATA_SET_ATTRIBUTES, input, 48, null, 0))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), DevicePath);
            }
        }

        /// <summary>
        /// The cluster allocation bitmap of the file system on a volume device, one bit a
        /// cluster, and the volume's cluster size. Empty when the volume has no file system that
        /// reports one.
        /// </summary>
        public unsafe ReadOnlyMemory<byte> GetFileSystemAllocationBitmap(out ClusterSizes clusterSizes)
        {
            clusterSizes = default;

            // STARTING_LCN_INPUT_BUFFER, then VOLUME_BITMAP_BUFFER: StartingLcn, BitmapSize,
            // Buffer.
            long startingLcn = 0;
            var buffer = ControlGrowing(NativeFileIO.FSCTL_GET_VOLUME_BITMAP, &startingLcn, sizeof(long), 1 << 16);
            if (buffer is null || buffer.Length < 16
                || !GetDiskFreeSpaceW(DevicePath.TrimEnd('\\') + '\\', out var sectorsPerCluster, out var bytesPerSector, out _, out _))
            {
                return ReadOnlyMemory<byte>.Empty;
            }

            clusterSizes = new ClusterSizes(bytesPerSector, sectorsPerCluster * bytesPerSector);
            var clusters = BitConverter.ToInt64(buffer, 8);
            return buffer.AsMemory(16, (int)Math.Min((clusters + 7) / 8, buffer.Length - 16));
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetDiskFreeSpaceW(string rootPathName, out int sectorsPerCluster, out int bytesPerSector, out uint numberOfFreeClusters, out uint totalNumberOfClusters);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                rawDiskStream?.Dispose();
                SafeFileHandle.Dispose();
            }
        }
    }

    /// <summary>
    /// Sector and cluster size of a file system.
    /// </summary>
    public readonly record struct ClusterSizes(int BytesPerSector, int BytesPerCluster);
}
