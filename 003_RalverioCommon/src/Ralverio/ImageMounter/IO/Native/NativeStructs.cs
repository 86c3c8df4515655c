using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralverio.ImageMounter.IO.Native
{
    public enum PARTITION_STYLE : uint
    {
        MBR = 0,
        GPT = 1,
        RAW = 2
    }

    /// <summary>
    /// PE file header machine types.
    /// </summary>
    public enum IMAGE_FILE_MACHINE : ushort
    {
        UNKNOWN = 0,
        I386 = 0x014C,
        ARM = 0x01C0,
        ARMNT = 0x01C4,
        IA64 = 0x0200,
        AMD64 = 0x8664,
        ARM64 = 0xAA64
    }

    /// <summary>
    /// DISK_GEOMETRY, as IOCTL_DISK_GET_DRIVE_GEOMETRY returns it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct DISK_GEOMETRY
    {
        public long Cylinders { get; }
        public int MediaType { get; }
        public int TracksPerCylinder { get; }
        public int SectorsPerTrack { get; }
        public int BytesPerSector { get; }
    }

    /// <summary>
    /// DISK_EXTENT: a range of a disk that a volume occupies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct DISK_EXTENT
    {
        public uint DiskNumber { get; }
        public long StartingOffset { get; }
        public long ExtentLength { get; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public readonly struct PARTITION_INFORMATION_MBR
    {
        public byte PartitionType { get; }
        [field: MarshalAs(UnmanagedType.U1)]
        public bool BootIndicator { get; }
        [field: MarshalAs(UnmanagedType.U1)]
        public bool RecognizedPartition { get; }
        public uint HiddenSectors { get; }
    }

    /// <summary>
    /// PARTITION_INFORMATION_EX (144 bytes); of its style-dependent part only the MBR view is
    /// read.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 144)]
    public readonly struct PARTITION_INFORMATION_EX
    {
        [field: FieldOffset(0)]
        public PARTITION_STYLE PartitionStyle { get; }
        [field: FieldOffset(8)]
        public long StartingOffset { get; }
        [field: FieldOffset(16)]
        public long PartitionLength { get; }
        [field: FieldOffset(24)]
        public uint PartitionNumber { get; }
        [field: FieldOffset(32)]
        public PARTITION_INFORMATION_MBR MBR { get; }
    }

    /// <summary>
    /// The fixed part of DRIVE_LAYOUT_INFORMATION_EX.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct DRIVE_LAYOUT_INFORMATION_EX
    {
        public PARTITION_STYLE PartitionStyle { get; }
        public int PartitionCount { get; }
        public uint MbrSignature { get; }
    }

    /// <summary>
    /// A disk's partition table, as IOCTL_DISK_GET_DRIVE_LAYOUT_EX returns it.
    /// </summary>
    public sealed class DriveLayoutInformationEx(DRIVE_LAYOUT_INFORMATION_EX driveLayoutInformation, IReadOnlyList<PARTITION_INFORMATION_EX> partitions)
    {
        public DRIVE_LAYOUT_INFORMATION_EX DriveLayoutInformation { get; } = driveLayoutInformation;

        public IReadOnlyList<PARTITION_INFORMATION_EX> Partitions { get; } = partitions;
    }

    /// <summary>
    /// The identity strings of a storage device (STORAGE_DEVICE_DESCRIPTOR).
    /// </summary>
    public readonly record struct StorageStandardProperties(string VendorId, string ProductId, string ProductRevision, string SerialNumber);

    /// <summary>
    /// SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX: one open handle in the system handle table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct SystemHandleTableEntryInformation
    {
        public nint ObjectPtr { get; }
        public nint UniqueProcessId { get; }
        public nint HandleValue { get; }
        public uint GrantedAccess { get; }
        public ushort CreatorBackTraceIndex { get; }
        public ushort ObjectTypeIndex { get; }
        public uint HandleAttributes { get; }
        public uint Reserved { get; }
    }
}
