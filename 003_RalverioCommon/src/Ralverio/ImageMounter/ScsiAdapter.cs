using Microsoft.Win32.SafeHandles;
using Ralverio.ImageMounter.IO.Native;
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Ralverio.ImageMounter
{
    /// <summary>
    /// An open handle to the virtual SCSI adapter that the driver creates; the disks the program
    /// mounts are devices on this adapter.
    /// </summary>
    public partial class ScsiAdapter : IDisposable
    {
        public ScsiAdapter(string devicePath)
        {
            DevicePath = devicePath;
            SafeFileHandle = NativeFileIO.OpenBackupHandle(devicePath, FileAccess.ReadWrite, FileShare.ReadWrite, FileMode.Open);
        }

        public string DevicePath { get; }

        public SafeFileHandle SafeFileHandle { get; }

        private const uint IOCTL_SCSI_GET_INQUIRY_DATA = 0x4100C;

        private const uint IOCTL_SCSI_RESCAN_BUS = 0x4101C;

        /// <summary>
        /// Asks the SCSI port to look for the adapter's disks again.
        /// </summary>
        public unsafe void RescanBus()
        {
            if (!NativeFileIO.DeviceIoControl(SafeFileHandle, IOCTL_SCSI_RESCAN_BUS, null, 0, null, 0, out _, 0))
            {
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// The device numbers (PathId &lt;&lt; 16 | TargetId &lt;&lt; 8 | Lun) of the disks on this
        /// adapter, as the SCSI port reports them.
        /// </summary>
        public unsafe uint[] GetDeviceList()
        {
            var buffer = new byte[65536];

            fixed (byte* data = buffer)
            {
                if (!NativeFileIO.DeviceIoControl(SafeFileHandle, IOCTL_SCSI_GET_INQUIRY_DATA, null, 0, data, buffer.Length, out _, 0))
                {
                    throw new Win32Exception();
                }
            }

            return ParseInquiryData(buffer);
        }

        /// <summary>
        /// Reads SCSI_ADAPTER_BUS_INFO: a bus count, then per bus (8 bytes from offset 4) a unit
        /// count and the offset of its first SCSI_INQUIRY_DATA (PathId, TargetId, Lun,
        /// DeviceClaimed, InquiryDataLength, NextInquiryDataOffset; 0 ends the chain).
        /// </summary>
        internal static uint[] ParseInquiryData(ReadOnlySpan<byte> buffer)
        {
            var devices = new List<uint>();

            for (var bus = 0; bus < buffer[0]; bus++)
            {
                var busData = buffer.Slice(4 + 8 * bus, 8);
                var offset = BinaryPrimitives.ReadInt32LittleEndian(busData.Slice(4));

                for (var unit = 0; unit < busData[0] && offset != 0; unit++)
                {
                    var inquiry = buffer.Slice(offset, 12);
                    devices.Add((uint)(inquiry[0] << 16 | inquiry[1] << 8 | inquiry[2]));
                    offset = BinaryPrimitives.ReadInt32LittleEndian(inquiry.Slice(8));
                }
            }

            return devices.ToArray();
        }

        public void Dispose()
        {
            SafeFileHandle.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
