/*
 * Wraps an existing disk device as a virtual disk service. Its name, sector size and disk size are
 * captured once at construction, and raw disk or volume streams are opened on demand. Removal
 * takes the disk and its volumes offline, makes it read-only, unregisters the write overlay image
 * and disposes the service. A system notification event triggers a check that disposes the service
 * once the device can no longer be opened, and the constructor runs that check once right away.
 */
using System;
using System.IO;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.Devio.Server.Services;

internal sealed partial class VirtualDiskService : IVirtualDiskService, IDisposable
{
    private string deviceName;

    private readonly uint blockSize;

    private readonly string imageFile;

    private readonly string description;

    private readonly uint sectorSize;

    private readonly long diskSize;

    private WaitEventHandler removeEventHandler;

    private bool disposed;

    public VirtualDiskService(DiskDevice device, uint blockSize, string imagefile)
    {
        this.deviceName = device.DevicePath;
        // When the path starts with either prefix, its first four characters are dropped, so
        // DeviceName holds the bare name that OpenDiskDevice and OnDeviceRemoved prefix again.
        if (this.DeviceName.StartsWith(ResourceStrings.GetString(114888752), StringComparison.Ordinal) || this.DeviceName.StartsWith(ResourceStrings.GetString(114912303), StringComparison.Ordinal))
        {
            var devicePath = this.DeviceName;
            var offset = 4;
            this.deviceName = devicePath.Substring(offset, devicePath.Length - offset);
        }
        this.blockSize = blockSize;
        this.imageFile = imagefile;
        this.description = this.DeviceName + ResourceStrings.GetString(114934156);
        // A missing geometry or size is stored as 0.
        this.sectorSize = (uint)(device.Geometry?.BytesPerSector ?? 0);
        this.diskSize = device.DiskSize ?? 0;
        this.removeEventHandler = new WaitEventHandler(new SystemNotificationEvent(ResourceStrings.GetString(114934163)), true);
        this.removeEventHandler.Signalled += this.OnDeviceRemoved;
        // Runs the removal check now, so a device that is already gone disposes the service before
        // the constructor returns.
        this.OnDeviceRemoved(null, EventArgs.Empty);
    }

    public DiskDevice OpenDiskDevice(FileAccess access)
    {
        return new DiskDevice(ResourceStrings.GetString(114888752) + this.DeviceName, access);
    }

    public Stream OpenDiskStream(FileAccess access)
    {
        return this.OpenDiskDevice(access).GetRawDiskStream();
    }

    public Stream OpenVolumeStream(string deviceName, FileAccess access)
    {
        return new DiskDevice(deviceName, access).GetRawDiskStream();
    }

    public event EventHandler DiffDeviceFailed;

    public bool IsDisposed => this.disposed;

    public bool HasDiskDevice => true;

    public uint SectorSize => this.sectorSize;

    public long DiskSize => this.diskSize;

    public string Description => this.description;

    public string GetDiskDeviceName()
    {
        return this.DeviceName;
    }

    public void RemoveDevice()
    {
        using (var devobj = this.OpenDiskDevice(FileAccess.ReadWrite))
        {
            // An unknown policy (null) counts as already offline, so that step is skipped, and
            // volumes are taken offline before the disk policy is set.
            if (!(devobj.DiskPolicyOffline ?? true))
            {
                NativeFileIO.OfflineDiskVolumes(devobj.DevicePath, true);
                devobj.DiskPolicyOffline = true;
            }

            if (!(devobj.DiskPolicyReadOnly ?? true))
            {
                devobj.DiskPolicyReadOnly = true;
            }
        }

        // Runs after the device handle is closed by the using block.
        API.UnregisterWriteOverlayImage(this.GetOverlayImageName());

        // Disposal only drops the notification subscription and sets the disposed flag.
        this.ReleaseDevice(true);
    }

    // The image that takes the disk's writes.
    private string GetOverlayImageName() => this.imageFile;

    private void ReleaseDevice(bool disposing) => this.Dispose(disposing);

    public void RemoveDeviceSafe()
    {
        this.Dispose();
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private string DeviceName => this.deviceName;

    // Lets go of the disk once its device can no longer be opened.
    private void OnDeviceRemoved(object sender, EventArgs e)
    {
        using (var handle = NativeFileIO.OpenDevice(ResourceStrings.GetString(114888752) + this.DeviceName, 0))
        {
            // A valid handle, opened with zero access rights, means the device still exists, so
            // the service stays alive.
            if (!handle.IsInvalid)
            {
                return;
            }
        }

        this.Dispose();
    }

    private void Dispose(bool disposing)
    {
        // Later calls do nothing, so the event handler and explicit disposal can both run safely.
        if (this.disposed)
        {
            return;
        }

        if (disposing)
        {
            // Unsubscribing before disposing stops further signals from reaching this instance.
            this.removeEventHandler.Signalled -= this.OnDeviceRemoved;
            this.removeEventHandler.Dispose();
        }

        this.disposed = true;
    }
}
