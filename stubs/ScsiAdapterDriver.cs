// Plain stand-in for the virtual SCSI adapter's kernel driver, a device that can't be had here and
// whose control protocol appears nowhere in the code. It is a table of the disks created on it in
// this process: each keeps its image path, the service that serves it and the stream that its
// reads and writes go to. Nothing beyond the driver's own answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class ScsiAdapterDriver
{
    public sealed class Disk
    {
        public uint DeviceNumber { get; init; }

        public string ImagePath { get; init; }

        public string WriteOverlayImagePath { get; set; }

        public IDisposable Service { get; init; }

        public Stream Stream { get; init; }

        /// <summary>
        /// The disk's name under the adapter; it is no device of this machine.
        /// </summary>
        public string DevicePath => $@"{AdapterPath}\Disk{DeviceNumber:X6}";
    }

    private static readonly SortedDictionary<uint, Disk> disks = new();

    /// <summary>
    /// The stand-in adapter's name; it is no SCSI port of this machine.
    /// </summary>
    public const string AdapterPath = "ScsiAdapterDriver";

    /// <summary>
    /// SCSI port numbers are bytes; the stand-in takes the last one, which no port of this
    /// machine holds.
    /// </summary>
    public const byte PortNumber = byte.MaxValue;

    public static Version Version => typeof(ScsiAdapterDriver).Assembly.GetName().Version;

    /// <summary>
    /// The stand-in has no setting that turns the size warning off, so it always asks.
    /// </summary>
    public static int WarningLevel => 1;

    /// <summary>
    /// Puts a disk on the table under the lowest free device number.
    /// </summary>
    public static uint CreateDevice(string imagePath, string writeOverlayImagePath, IDisposable service, Stream stream)
    {
        lock (disks)
        {
            uint number = 0;
            while (disks.ContainsKey(number))
            {
                number++;
            }

            disks.Add(number, new Disk
            {
                DeviceNumber = number,
                ImagePath = imagePath,
                WriteOverlayImagePath = writeOverlayImagePath,
                Service = service,
                Stream = stream
            });

            return number;
        }
    }

    public static uint[] GetDeviceList()
    {
        lock (disks)
        {
            return disks.Keys.ToArray();
        }
    }

    public static Disk QueryDevice(uint deviceNumber)
    {
        lock (disks)
        {
            return disks.TryGetValue(deviceNumber, out var disk)
                ? disk
                : throw new DriveNotFoundException($"No disk {deviceNumber:X6} on the adapter");
        }
    }

    /// <summary>
    /// Takes the disk off the table and stops its service. A disk that is not there is ignored.
    /// </summary>
    public static void RemoveDevice(uint deviceNumber)
    {
        Disk disk;

        lock (disks)
        {
            if (!disks.Remove(deviceNumber, out disk))
            {
                return;
            }
        }

        disk.Stream.Dispose();
        disk.Service.Dispose();
    }

    /// <summary>
    /// Stops sending the writes of any disk on the table to the overlay image.
    /// </summary>
    public static void UnregisterWriteOverlayImage(string writeOverlayImagePath)
    {
        lock (disks)
        {
            foreach (var disk in disks.Values.Where(disk => string.Equals(disk.WriteOverlayImagePath, writeOverlayImagePath, StringComparison.OrdinalIgnoreCase)))
            {
                disk.WriteOverlayImagePath = null;
            }
        }
    }
}
