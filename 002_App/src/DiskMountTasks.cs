using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

internal static partial class DiskMountTasks
{
    private static readonly SemaphoreSlim LogFileSemaphore = new(1, 1);

    internal static readonly string LogFilePath = Path.Join(Path.GetTempPath(), "Security.log");

    /// <summary>
    /// Writes the log entry before it returns, for callers that are not async.
    /// </summary>
    internal static void WriteLog(string message) => WriteLogFileAsync(message, CancellationToken.None).GetAwaiter().GetResult();

    /// <summary>
    /// Waits for a newly attached disk's volumes, brings each online, gives it a free drive letter
    /// if it has no mount point, and runs the unlock tool where one applies. Returns the volumes
    /// found, whether the unlock tool ran, and whether any partition has number zero.
    /// </summary>
    internal static async Task<(string[] remainingVolumes, bool mountOnline, bool hasUnnumberedPartitions)> RefreshDiskDeviceVolumeInfoAsync(string devicePath)
    {
        bool hasUnnumberedPartitions = false;
        int expectedVolumeCount = 0;
        bool diskOffline;

        using (var device = new DiskDevice(devicePath, FileAccess.Read))
        {
            var partitions = device.DriveLayoutEx?.Partitions;
            if (partitions != null)
            {
                // Only partitions with a nonzero number are counted as volumes to wait for;
                // zero-numbered ones just set the flag.
                expectedVolumeCount = partitions.Count(x => x.PartitionNumber != 0);
                Trace.WriteLine($"{ResourceStrings.GetString(114919570)}{expectedVolumeCount}{ResourceStrings.GetString(114939766)}{partitions.Count}{ResourceStrings.GetString(114939817)}");
                if (partitions.Any(x => x.PartitionNumber == 0))
                {
                    hasUnnumberedPartitions = true;
                    Trace.WriteLine(ResourceStrings.GetString(114939786));
                }
            }
            else
            {
                Trace.WriteLine(ResourceStrings.GetString(114939887));
            }

            if (expectedVolumeCount == 0)
            {
                // With nothing to wait for, return at once without polling.
                return ([], false, hasUnnumberedPartitions);
            }

            // An unknown offline policy counts as offline, which ends polling after the first
            // enumeration.
            diskOffline = device.DiskPolicyOffline.GetValueOrDefault(true);
        }

        string[] remainingVolumes = [];

        // At most 15 enumerations with 14 pauses of 800 ms, about 11.2 s of waiting. Polling also
        // stops when the disk property update fails.
        for (int attempt = 1; attempt <= 15; attempt++)
        {
            remainingVolumes = [.. NativeFileIO.EnumerateDiskVolumes(devicePath)];

            Trace.WriteLine($"{ResourceStrings.GetString(114919570)}{remainingVolumes.Length}{ResourceStrings.GetString(114939855)}{expectedVolumeCount}{ResourceStrings.GetString(114899216)}");

            if (diskOffline || remainingVolumes.Length >= expectedVolumeCount || !NativeFileIO.UpdateDiskProperties(devicePath))
                break;

            await Task.Delay(800).ConfigureAwait(false);
        }

        bool mountOnline = false;

        // Each volume has its own try, so one failure does not stop the rest.
        foreach (var volume in remainingVolumes)
        {
            try
            {
                // The trailing backslash is removed so the volume device is opened rather than its
                // root directory.
                using (var partitionDevice = new DiskDevice(volume.TrimEnd('\\'), FileAccess.ReadWrite))
                    partitionDevice.SetVolumeOffline(false);

                char initialDrive = NativeFileIO.FindFirstFreeDriveLetter();
                var initialMountPoint = NativeFileIO.EnumerateVolumeMountPoints(volume).FirstOrDefault();
                // A letter is assigned only when one is free and the volume has no mount point
                // yet.
                if (initialDrive != 0 && string.IsNullOrWhiteSpace(initialMountPoint))
                {
                    initialMountPoint = $"{initialDrive}{ResourceStrings.GetString(114927694)}";
                    NativeFileIO.SetVolumeMountPoint(initialMountPoint, volume);
                }

                if (string.IsNullOrWhiteSpace(initialMountPoint))
                    initialMountPoint = volume;

                Trace.WriteLine($"{ResourceStrings.GetString(114912535)}{volume}{ResourceStrings.GetString(114939443)}{initialMountPoint}{ResourceStrings.GetString(114900247)}");

                // Unlock errors are caught here so the volume is still opened below.
                try
                {
                    if (FveNative.IsFveAvailable())
                    {
                        using var fveVolume = BitLockerNative.GetEncryptableVolume(volume);
                        if (fveVolume.ProtectionStatus >= 2u)
                        {
                            await FveNative.RunFveToolAsync(fveVolume).ConfigureAwait(false);
                            mountOnline = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ResourceStrings.GetString(114939419) + volume + ResourceStrings.GetString(114895849) + ExceptionFormatter.Format(ex));
                }

                NativeFileIO.OpenBackupHandle(volume, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete, FileMode.Open).Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ResourceStrings.GetString(114939470) + volume + ResourceStrings.GetString(114895849) + ExceptionFormatter.Format(ex));
            }
        }

        return (remainingVolumes, mountOnline, hasUnnumberedPartitions);
    }

    /// <summary>
    /// Children are removed before the parent. Forced removal is tried only after safe removal
    /// fails and the user picks Yes; the default button is No.
    /// </summary>
    internal static async Task DetachVirtualDiskAsync(IDisposableChildren disk, Window owner)
    {
        var service = disk.GetVirtualDiskService();
        if (service is null)
            return;

        try
        {
            while (disk.Children.TryTake(out var child))
            {
                try
                {
                    // Only a missing drive is ignored; any other error leaves this method.
                    child.GetVirtualDiskService().RemoveDeviceSafe();
                }
                catch (DriveNotFoundException)
                {
                }
            }

            await RemoveAsync(owner, service.RemoveDeviceSafe, service.RemoveDevice);
        }
        finally
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Safe removal first; forced removal only after it fails and the user picks Yes (the default
    /// button is No).
    /// </summary>
    private static async Task RemoveAsync(Window owner, Action removeSafe, Action remove)
    {
        try
        {
            await Task.Run(removeSafe);
            return;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ExceptionFormatter.Format(ex));
            if (MessageBox.Show(owner, ResourceStrings.GetString(114926620) + ex.JoinMessages() + ResourceStrings.GetString(114926762), ex.GetBaseException().GetType().Name, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;
        }

        try
        {
            await Task.Run(remove);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ExceptionFormatter.Format(ex));
            MessageBox.Show(owner, ex.JoinMessages(), ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    internal static async Task WriteLogFileAsync(string message, CancellationToken cancellationToken)
    {
        Trace.WriteLine(message);

        // If cancelled while waiting, this throws before the try, so Release is never called
        // without a matching acquire.
        await LogFileSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);

        try
        {
            await File.AppendAllTextAsync(LogFilePath, $"{ResourceStrings.GetString(114938007)}{DateTime.Now.ToString(ResourceStrings.GetString(114894860))}{ResourceStrings.GetString(114938111)}{message}{ResourceStrings.GetString(114938111)}", cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex.GetBaseException().GetType().Name + ResourceStrings.GetString(114938056) + message);
        }
        finally
        {
            LogFileSemaphore.Release();
        }
    }

    // The hosts that this program has mounted.
    private static readonly ConcurrentBag<VirtualDiskHost> Hosts = new();

    internal static void AddHost(VirtualDiskHost host) => Hosts.Add(host);

    internal static VirtualDiskHost[] GetHosts() => Hosts.ToArray();

    /// <summary>
    /// Removes the adapter's disk by its device number, for a list entry with no service object.
    /// Forced removal is tried only after safe removal fails and the user picks Yes; the default
    /// button is No.
    /// </summary>
    internal static async Task RemoveAsync(Window owner, uint deviceNumber)
    {
        try
        {
            await RemoveAsync(owner, () => RemoveDevice(deviceNumber, false), () => RemoveDevice(deviceNumber, true));
        }
        finally
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Takes the disk's volumes offline (forced or not), then removes it through the adapter.
    /// </summary>
    internal static void RemoveDevice(uint deviceNumber, bool force)
    {
        NativeFileIO.OfflineDiskVolumes(GetAdapter().QueryDevice(deviceNumber).DevicePath, force);

        GetAdapter().RemoveDevice(deviceNumber);
    }

    /// <summary>
    /// Whether Hyper-V is installed but its hypervisor does not run, so it can be set to start
    /// with Windows: the virtual machine management service exists and the CPU has hardware
    /// virtualization.
    /// </summary>
    internal static bool CanEnableHypervisor()
        => NativeStruct.HostCpuSupportsNestedVirtualization
            && Array.Exists(System.ServiceProcess.ServiceController.GetServices(), service => service.ServiceName == "vmms");

    /// <summary>
    /// The disks mounted from this one (such as its shadow copies) that still run.
    /// </summary>
    internal static int CountRunningInstances(VirtualDiskHost service)
        => service.Children.Count(child => child.GetVirtualDiskService() is { IsDisposed: false });

    private static ManualResetEvent shutdownEvent;

    /// <summary>
    /// Set when Windows ends the session, so that long jobs stop in time.
    /// </summary>
    internal static WaitHandle GetShutdownEvent() => LazyInitializer.EnsureInitialized(ref shutdownEvent, CreateShutdownEvent);

    private static ManualResetEvent CreateShutdownEvent()
    {
        var signal = new ManualResetEvent(false);
        Microsoft.Win32.SystemEvents.SessionEnding += (_, _) => signal.Set();
        return signal;
    }

    /// <summary>
    /// Stand-in for the driver's setting (README): how long to wait for filter drivers to stop
    /// reading a disk before its open handles are listed. The fixed 30 s is a choice, not a value
    /// read from the driver.
    /// </summary>
    internal static TimeSpan? GetFilterDriversTimeout() => TimeSpan.FromSeconds(30);

    private static readonly Ralverio.ImageMounter.ScsiAdapter Adapter = new();

    /// <summary>
    /// The virtual SCSI adapter that image disks are created on, over the stand-in for its driver
    /// (stubs/ScsiAdapterDriver.cs).
    /// </summary>
    internal static Ralverio.ImageMounter.ScsiAdapter GetAdapter() => Adapter;

    /// <summary>
    /// Above zero, mounting a disk too large for a fake disk signature asks first.
    /// </summary>
    internal static int GetWarningLevel() => Ralverio.ImageMounter.ScsiAdapter.WarningLevel;

    /// <summary>
    /// The image-file dialog's filter: the extensions that an image mount recognises, then all
    /// files.
    /// </summary>
    internal static string ImageFileFilter
    {
        get
        {
            int[] extensions = [114948369, 114948460, 114948455, 114948466, 114948429, 114948501, 114948440, 114948435, 114948526, 114948537, 114948532, 114948495, 114948591, 114948603, 114948575, 114948140, 114948599, 114948506, 114948547];
            var patterns = string.Join(";", extensions.Select(id => "*" + ResourceStrings.GetString(id))
                .Concat(DiscUtils.VirtualDiskManager.SupportedDiskFormats.Select(format => "*." + format)));

            return $"{patterns}|{patterns}|*.*|*.*";
        }
    }

    /// <summary>
    /// The failure of the driver query, or null where the driver answers it.
    /// </summary>
    internal static Exception GetDriverQueryFailure(Func<Version> query)
    {
        try
        {
            query();
            return null;
        }
        catch (Exception ex)
        {
            return ex;
        }
    }
}
