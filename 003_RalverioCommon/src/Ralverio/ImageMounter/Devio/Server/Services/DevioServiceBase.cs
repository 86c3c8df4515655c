using System;
using System.IO;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>
/// An image served to the virtual SCSI adapter as a disk: the driver creates the disk with
/// <see cref="DiskSize"/>, <see cref="SectorSize"/>, <see cref="Offset"/> and
/// <see cref="AdditionalFlags"/> and reads it through the proxy at <see cref="DevicePath"/>. The
/// disk lasts as long as the service serves it, so removing the disk takes its volumes offline and
/// then stops the service.
/// </summary>
public abstract class DevioServiceBase : IVirtualDiskService
{
    protected DevioServiceBase(string imagePath, long diskSize, VirtualDiskAccess diskAccess, IDevioProvider provider)
    {
        ImagePath = imagePath;
        DiskSize = diskSize;
        DiskAccess = diskAccess;
        Provider = provider;
        Description = imagePath;
    }

    public string ImagePath { get; }

    public VirtualDiskAccess DiskAccess { get; }

    /// <summary>
    /// Serves the image in this process; null where another process or host serves it.
    /// </summary>
    public IDevioProvider Provider { get; }

    public long DiskSize { get; set; }

    public uint SectorSize { get; set; } = 512;

    /// <summary>
    /// Where the disk data starts in the image.
    /// </summary>
    public long Offset { get; set; }

    public DeviceFlags AdditionalFlags { get; set; }

    /// <summary>
    /// Proxy object that the driver opens to reach the image.
    /// </summary>
    public string DevicePath { get; set; }

    /// <summary>
    /// File that takes the writes when the image itself is mounted read-only under an overlay.
    /// </summary>
    public string WriteOverlayImageName { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Number of the disk on the adapter, set once the driver has created it.
    /// </summary>
    public uint? DiskDeviceNumber { get; set; }

    public bool IsDisposed { get; private set; }

    public bool HasDiskDevice => DiskDeviceNumber.HasValue && !IsDisposed;

    /// <summary>
    /// The adapter that holds the disk, set with <see cref="DiskDeviceNumber"/>.
    /// </summary>
    public ScsiAdapter Adapter { get; set; }

    public event EventHandler ServiceShutdown;

    private uint DeviceNumber => DiskDeviceNumber ?? throw new InvalidOperationException("Disk is not mounted");

    public Stream OpenDiskStream(FileAccess access) => Adapter.OpenDevice(DeviceNumber);

    public Stream OpenVolumeStream(string volumeName, FileAccess access) => new DiskDevice(volumeName, access).GetRawDiskStream();

    public string GetDiskDeviceName() => Adapter.QueryDevice(DeviceNumber).DevicePath;

    public void RemoveDevice() => RemoveDevice(true);

    public void RemoveDeviceSafe() => RemoveDevice(false);

    // Takes the disk's volumes offline, then stops the service, which takes the disk off the
    // adapter.
    private void RemoveDevice(bool force)
    {
        if (HasDiskDevice)
        {
            NativeFileIO.OfflineDiskVolumes(GetDiskDeviceName(), force);
        }

        Dispose();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (IsDisposed)
        {
            return;
        }

        IsDisposed = true;

        if (disposing)
        {
            Provider?.Dispose();
        }

        ServiceShutdown?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
