using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Ralverio.ImageMounter
{
    /// <summary>
    /// Calls about the disks that the virtual SCSI adapter holds.
    /// </summary>
    public static partial class API
    {
        private const uint IOCTL_SCSI_GET_ADDRESS = 0x41018;

        /// <summary>
        /// Opens the adapter's disk with a device number, which packs its SCSI address on the
        /// adapter's port as PathId &lt;&lt; 16 | TargetId &lt;&lt; 8 | Lun.
        /// </summary>
        public static unsafe DiskDevice OpenDevice(uint deviceNumber, FileAccess access)
        {
            for (var drive = 0; drive < 256; drive++)
            {
                var path = @"\\.\PhysicalDrive" + drive;

                // SCSI_ADDRESS: Length, PortNumber, PathId, TargetId, Lun.
                byte* address = stackalloc byte[8];
                using (var handle = NativeFileIO.OpenDevice(path, 0))
                {
                    if (handle.IsInvalid
                        || !NativeFileIO.DeviceIoControl(handle, IOCTL_SCSI_GET_ADDRESS, null, 0, address, 8, out _, 0))
                    {
                        continue;
                    }
                }

                if (address[4] == ScsiAdapter.PortNumber
                    && (uint)(address[5] << 16 | address[6] << 8 | address[7]) == deviceNumber)
                {
                    return new DiskDevice(path, access);
                }
            }

            throw new DriveNotFoundException(FormattableString.Invariant($"No disk with device number {deviceNumber:X6}"));
        }

        /// <summary>
        /// Stops sending a disk's writes to the overlay image.
        /// </summary>
        public static void UnregisterWriteOverlayImage(string writeOverlayImagePath) =>
            ScsiAdapterDriver.UnregisterWriteOverlayImage(writeOverlayImagePath);
    }
}
