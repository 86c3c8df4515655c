using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using System;
using System.IO;

namespace Ralverio.ImageMounter
{
    /// <summary>
    /// The virtual SCSI adapter that the driver creates; the disks the program mounts are devices
    /// on this adapter. The driver's own calls go to its stand-in (stubs/ScsiAdapterDriver.cs).
    /// </summary>
    public class ScsiAdapter
    {
        /// <summary>
        /// The adapter's SCSI port number, the part of a disk's address that its device number
        /// leaves out.
        /// </summary>
        public static byte PortNumber => ScsiAdapterDriver.PortNumber;

        public static Version DriverVersion => ScsiAdapterDriver.Version;

        public static int WarningLevel => ScsiAdapterDriver.WarningLevel;

        /// <summary>
        /// Asks the adapter to look for its disks again. The stand-in's table is always current,
        /// so there is nothing to find.
        /// </summary>
        public void RescanBus()
        {
        }

        /// <summary>
        /// The device numbers of the disks on this adapter.
        /// </summary>
        public uint[] GetDeviceList() => ScsiAdapterDriver.GetDeviceList();

        public ScsiAdapterDriver.Disk QueryDevice(uint deviceNumber) => ScsiAdapterDriver.QueryDevice(deviceNumber);

        /// <summary>
        /// Creates a disk that the service's provider serves; its reads and writes go to the
        /// provider. The service gets the disk's device number and its disk goes when it stops.
        /// </summary>
        public void CreateDevice(DevioServiceBase service)
        {
            var access = service.Provider.CanWrite
                && service.DiskAccess is DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal or DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem
                ? FileAccess.ReadWrite : FileAccess.Read;

            var number = ScsiAdapterDriver.CreateDevice(service.ImagePath, service.WriteOverlayImageName, service,
                DevioServiceFactory.OpenImageAsStream(service.Provider, access));

            service.Adapter = this;
            service.DiskDeviceNumber = number;
            service.ServiceShutdown += (_, _) => RemoveDevice(number);
        }

        /// <summary>
        /// Removes the disk and stops its service.
        /// </summary>
        public void RemoveDevice(uint deviceNumber) => ScsiAdapterDriver.RemoveDevice(deviceNumber);

        /// <summary>
        /// The disk's contents as a stream of its own; writable where the disk is.
        /// </summary>
        public Stream OpenDevice(uint deviceNumber) =>
            new DevioDirectStream(new DevioProviderFromStream(QueryDevice(deviceNumber).Stream, false), true);
    }
}
