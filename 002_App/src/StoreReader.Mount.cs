using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Devices;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
partial class MountPointHandle : IDisposable, IAsyncDisposable
{
    public async ValueTask DisposeAsync()
    {
        // Interlocked.Exchange lets only the first call run the release sequence. The mount point
        // is released only after the monitor release succeeds.
        if (Interlocked.Exchange(ref disposed, 1) == 0 && monitor is not null &&
            VolumeControl.Release(monitor))
        {
            Trace.WriteLine(
                string.Concat(ResourceStrings.GetString(-1978317242), MountPoint, ResourceStrings.GetString(-1978400756)));
            VolumeControl.Release(MountPoint);
            Trace.WriteLine(string.Concat(ResourceStrings.GetString(-1978317136), MountPoint, ResourceStrings.GetString(-1978317074)));
            // The wait has no timeout, so disposal completes only when the monitor signals.
            await VolumeControl.WaitAsync(monitor, Timeout.Infinite).ConfigureAwait(false);
            Trace.WriteLine(string.Concat(ResourceStrings.GetString(-1978317105), MountPoint, ResourceStrings.GetString(-1978317103)));
        }

        // This runs on every call, including repeated ones.
        GC.SuppressFinalize(this);
    }
}
internal sealed partial class DiskImageService : IVirtualDiskService
{
    public DiskImageService(DiskDevice device, uint deviceNumber, string imagePath)
    {
        devicePath = device.DevicePath;
        if (DevicePath.StartsWith(ResourceStrings.GetString(-1978390941), StringComparison.Ordinal) ||
            DevicePath.StartsWith(ResourceStrings.GetString(-1978341348), StringComparison.Ordinal))
        {
            // Both prefixes are taken to be four characters long. OpenDiskDevice puts the first
            // prefix back in front.
            devicePath = DevicePath[4..];
        }

        this.deviceNumber = deviceNumber;
        this.imagePath = imagePath;
        description = string.Concat(DevicePath, ResourceStrings.GetString(-1978341359));
        // Unknown geometry or size leaves a value of zero.
        sectorSize = (uint)device.Geometry.GetValueOrDefault().BytesPerSector;
        diskSize = device.DiskSize.GetValueOrDefault();
        notificationHandler = new WaitEventHandler(new SystemNotificationEvent(ResourceStrings.GetString(-1978341250)), true);
        // The handler is attached before the first manual call, so a signal arriving in between is
        // still handled.
        notificationHandler.Signalled += OnDeviceStateChanged;
        // This initialises the state once, without waiting for the first signal.
        OnDeviceStateChanged(null, EventArgs.Empty);
    }

    public event EventHandler? DiffDeviceFailed;

    public DiskDevice OpenDiskDevice(System.IO.FileAccess access)
    {
        return new(string.Concat(ResourceStrings.GetString(-1978390941), DevicePath), access);
    }

    public Stream OpenDiskStream(System.IO.FileAccess access)
    {
        return OpenDiskDevice(access).GetRawDiskStream();
    }

    public Stream OpenVolumeStream(string path, System.IO.FileAccess access)
    {
        return new DiskDevice(path, access).GetRawDiskStream();
    }

    public bool IsDisposed => isDisposed;
    public bool HasDiskDevice => true;
    public uint SectorSize => sectorSize;
    public long DiskSize => diskSize;
    public string Description => description;

    public string GetDiskDeviceName()
    {
        return DevicePath;
    }

    public void RemoveDevice()
    {
        using (var device = OpenDiskDevice(System.IO.FileAccess.ReadWrite))
        {
            // A policy is changed only when it reads false, so a policy that is already set is
            // left as it is.
            if (device.DiskPolicyOffline is false)
            {
                Ralverio.ImageMounter.IO.Native.NativeFileIO.OfflineDiskVolumes(device.DevicePath, true);
                device.DiskPolicyOffline = true;
            }

            if (device.DiskPolicyReadOnly is false)
                device.DiskPolicyReadOnly = true;
        }

        // The overlay is unregistered only after the disk has been taken offline and made
        // read-only.
        API.UnregisterWriteOverlayImage(GetDeviceNumber());

        OnDeviceStateChanged(true);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
