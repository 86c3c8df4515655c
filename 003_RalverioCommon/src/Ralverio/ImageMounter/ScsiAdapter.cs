using Microsoft.Win32.SafeHandles;
using Ralverio.ImageMounter.IO.Native;
using System;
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

        public void Dispose()
        {
            SafeFileHandle.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
