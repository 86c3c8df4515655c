/*
 * Handles tearing down and preparing mounted disks for the main window. RemoveAllDevices detaches
 * or removes every mounted device in turn and refreshes the list afterwards, even on failure.
 * MountOperations works on a shared Options object. It unlocks protected volumes with an external
 * tool, then sorts the unlocked volume IDs into managed and unmanaged path lists. It also checks
 * through WMI whether a virtual machine already uses the disk, flushes volumes, waits for disk I/O
 * to go idle, and finds Windows installations by reading each kernel's PE header and version
 * resource.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection.PortableExecutable;
using System.Threading.Tasks;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.IO.Native;

namespace App.Dialogs;

partial class MainWindow
{
    private async void RemoveAllDevices()
    {
        // The device list is taken once before the loop, so removals inside the loop do not change
        // which devices are visited.
        MountedDiskStateView[] devices = GetMountedDevices();

        try
        {
            using AsyncMessageBox msgbox = new(this, ResourceStrings.GetString(114904769));

            foreach (MountedDiskStateView device in devices)
            {
                IDisposableChildren serviceListItem = device.ServiceListItem;

                // The null-conditional call also sends a device with no service item down this
                // path: it is removed by device number and skips user-data cleanup.
                if (serviceListItem?.GetVirtualDiskService() is null)
                {
                    await DiskMountTasks.RemoveAsync(this, device.DeviceProperties.DeviceNumber);
                    continue;
                }

                // The path is read before the detach call; a null, empty or whitespace path skips
                // the removal below.
                string? userDataPath = serviceListItem.GetUserDataPath();
                await DiskMountTasks.DetachVirtualDiskAsync(serviceListItem, this);

                if (!string.IsNullOrWhiteSpace(userDataPath))
                {
                    // A failure to remove user data is only logged, so the remaining devices are
                    // still processed.
                    try
                    {
                        MountOptions.RemoveUserData(userDataPath);
                    }
                    catch (Exception ex)
                    {
                        DiskMountTasks.WriteLog(ResourceStrings.GetString(114926791) + userDataPath + ResourceStrings.GetString(114895849) + LTRData.Extensions.Formatting.ExceptionExtensions.JoinMessages(ex));
                    }
                }
            }
        }
        finally
        {
            SignalListRefresh();
        }
    }

    private async Task CreateDifferencingDiskAsync(string parentPath, Task<uint> sizeTask, DiskOfflineState state)
    {
        // The differencing file is created against the parent and its handle released at once, so
        // the later attach call can open the target path itself.
        DiscUtils.Vhdx.Disk.InitializeDifferencing(state.errorClosure.TargetPath, parentPath).Dispose();

        // Awaiting the size task first means its failure surfaces before anything is attached.
        await sizeTask.ConfigureAwait(continueOnCapturedContext: false);
        await WmiOperations.AttachWithPathsAsync(state.errorClosure.Volume, state.errorClosure.VolumeName, state.index, 0, ResourceStrings.GetString(114927936), state.errorClosure.TargetPath, state.errorClosure.Handler, state.errorClosure.Token).ConfigureAwait(continueOnCapturedContext: false);
    }

    private async void ShowAboutOrRefresh(object sender, EventArgs e)
    {
        // When the flag is false the about window opens; otherwise the image-opening path runs
        // with a null argument.
        if (!AppEnvironment.aeri)
        {
            AboutWindow2.OpenAbout(this);
            return;
        }

        await OpenImageAsync(null);
    }

    private static async Task EnsureRegistryValuesLoadedAsync()
    {
        // The early return means the message box appears only while a load actually runs.
        if (RegistryValueLoader.IsLoaded())
        {
            return;
        }

        using AsyncMessageBox msgbox = new(ResourceStrings.GetString(114904769));

        // Any exception from loading is swallowed, so callers continue whether or not the values
        // were loaded.
        try
        {
            await RegistryValueLoader.LoadAsync();
        }
        catch
        {
        }
    }

    private sealed partial class MountOperations
    {
        /// <summary>
        /// Volumes with a ProtectionStatus of 2 or more go through the tool one at a time. A
        /// cancellation returns before either path list is filled.
        /// </summary>
        internal async Task ProcessDevicesAsync()
        {
            using DisposableList<ManagementObjectComponent> disks = new(Options.Volumes.Select(BitLockerNative.GetEncryptableVolume));

            bool processed = false;

            foreach (ManagementObjectComponent disk in disks.Where(disk => disk.ProtectionStatus >= 2u))
            {
                if (Token.IsCancellationRequested)
                {
                    return;
                }

                await FveNative.RunFveToolAsync(disk).ConfigureAwait(continueOnCapturedContext: false);
                processed = true;
            }

            // Disks are disposed only if at least one was processed, so that the lists below
            // read each status again. They take only the volumes that are unlocked.
            if (processed)
            {
                disks.ForEach(disk => disk.Dispose());
            }

            // A volume whose status is still 2 or more is left out of both lists. Every other
            // volume goes into exactly one list, depending on IsManaged.
            Options.GetUnmanagedPaths().AddRange(from disk in disks
                                                 where !disk.IsManaged() && disk.ProtectionStatus < 2u
                                                 select disk.DeviceID);
            Options.GetManagedPaths().AddRange(from disk in disks
                                               where disk.IsManaged() && disk.ProtectionStatus < 2u
                                               select disk.DeviceID);
        }

        internal async Task<NativeFileIO.HandleTableEntryInformation[]> WaitForDiskIdleAsync()
        {
            await Task.Delay(200).ConfigureAwait(continueOnCapturedContext: false);
            // After a fixed 200 ms pause, waits on the disk's device path using the configured
            // filter-driver timeout and the shared token, and returns the handle entries reported.
            return await NativeFileIO.WaitForDiskIoIdleAsync(Options.Disk.DevicePath, 2, DiskMountTasks.GetFilterDriversTimeout(), Token).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Used as a shutdown event handler; it cancels the operation's cancellation source.
        /// </summary>
        internal void OnShutdown(object sender, EventArgs e) => Cancellation.Cancel();

        /// <summary>
        /// A virtual machine already holds the disk when one of its drive settings names the
        /// host's disk as its resource.
        /// </summary>
        internal void Initialize()
        {
            var scope = WmiDiskHelper.GetScope((string)null);
            using var disk = WmiDiskHelper.GetPhysicalDisk(scope, Options.DeviceNumber);
            // Without a physical disk or a WMI path, VirtualMachineExists keeps its current value.
            var path = disk?.GetPath()?.RelativePath;
            if (path is null)
            {
                return;
            }

            using var settings = WmiHelpers.GetInstances(scope, WmiHelpers.VirtualizationNamespace, WmiRecord2.CreatedClassName, null);
            // Settings whose HostResource is not a string array are skipped; short names are
            // compared case-insensitively.
            Options.VirtualMachineExists = settings.Cast<ManagementObject>().Any(setting => setting["HostResource"] is string[] resources
                && Array.Exists(resources, resource => string.Equals(WmiDiskHelper.GetShortName(resource), path, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Writes what the system holds for each volume to the disk.
        /// </summary>
        internal async Task FlushVolumesAsync()
        {
            foreach (string volume in Options.Volumes)
            {
                // Cancellation is checked before each volume, so a cancel stops between volumes by
                // throwing.
                Token.ThrowIfCancellationRequested();
                // The trailing backslash is trimmed so the handle opens the volume rather than its
                // root directory; flushToDisk pushes buffered writes to the device.
                await using FileStream stream = new(NativeFileIO.OpenBackupHandle(volume.TrimEnd('\\'), FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete, FileMode.Open), FileAccess.ReadWrite);
                stream.Flush(flushToDisk: true);
            }
        }

        /// <summary>
        /// The Windows installations on the disk's mount points: kernel path, machine type and
        /// version.
        /// </summary>
        internal (string, IMAGE_FILE_MACHINE, Version)[] DetectOperatingSystems()
        {
            // For example, mount point E:\ gives E:\Windows\System32\ntoskrnl.exe. Mount points
            // without that file are dropped, so the result can be empty.
            return Options.MountPoints
                .Select(mountPoint => Path.Join(mountPoint, "Windows", "System32", "ntoskrnl.exe"))
                .Where(File.Exists)
                .Select(ReadKernelHeader)
                .ToArray();
        }

        private static (string, IMAGE_FILE_MACHINE, Version) ReadKernelHeader(string path)
        {
            using PEReader reader = new(File.OpenRead(path));
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(path);
            // The machine type comes from the COFF header, and the four version parts come from
            // the file's version resource.
            return (path, (IMAGE_FILE_MACHINE)reader.PEHeaders.CoffHeader.Machine, new Version(version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart));
        }
    }
}
#pragma warning restore 1591
