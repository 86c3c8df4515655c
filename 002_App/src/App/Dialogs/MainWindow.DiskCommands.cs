/*
 * Runs the main window's disk commands: switching selected mounted disks between read-only and
 * writable, creating a blank disk image file and mounting it, and mounting a VSC item while
 * reporting progress. Each command does its blocking work inside Task.Run so the UI thread stays
 * free, and shows a wait box or disables the window meanwhile. A created disk goes from the save
 * dialog and a size prompt to CreateDiskImageAsync, which needs an adapter, builds the image, may
 * partition and format it, mounts it and selects the new host.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using DiscUtils;
using DiscUtils.Raw;
using ltrdev = Ralverio.ImageMounter.Devio.Server.SpecializedProviders;
using File = System.IO.File;
using vi = LorreVan.Utils.ViewClass;
using ImDialogs = Ralverio.ImageMounter.Dialogs;
using Microsoft.Win32;
using System.Windows.Documents;
using LorreVan.Utils;
using Task = System.Threading.Tasks.Task;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {
        #region private menus

        /// <summary>
        /// Shared by three menu items, and the sender picks the mode. MenuItem18 gives isEnabled
        /// true and readOnly false, MenuItem19 gives false and true, and MenuItem20 gives false and
        /// false. Any other sender returns before the window is disabled.
        /// </summary>
        private async void SetReadOnly_Click(object sender, RoutedEventArgs e)
        {
            // One ControlState is shared by every request in this click through flagClosure, and
            // its isEnabled decides whether native error 19 is caught below.
            var state = new ControlState();
            bool readOnly;
            if (sender == MenuItem18)
            {
                state.isEnabled = true;
                readOnly = false;
            }
            else if (sender == MenuItem19)
            {
                state.isEnabled = false;
                readOnly = true;
            }
            else if (sender == MenuItem20)
            {
                state.isEnabled = false;
                readOnly = false;
            }
            else
            {
                return;
            }

            // The window stays disabled for the whole loop, and the finally block re-enables it
            // and refreshes the list even after an exception.
            IsEnabled = false;
            try
            {
                try
                {
                    // The wait box stays open while the selected devices are processed one at a
                    // time, and it closes after the last one.
                    using (var messageBox = new ImDialogs::AsyncMessageBox(this, ResourceStrings.tds(114904769)))
                    {
                        foreach (var disk in GetSelectedDevices())
                        {
                            var request = new ReadOnlyRequest();
                            request.flagClosure = state;
                            request.disk = disk;
                            // ForceReadOnly is set on the disk object before the request runs, so
                            // it keeps the new value even if the request fails.
                            request.disk.ForceReadOnly = readOnly;
                            string errorMessage = null;

                            // Awaiting each request before starting the next keeps the devices
                            // handled in order, one at a time.
                            try
                            {
                                (errorMessage, _) = await Task.Run(() => request.yhj());
                            }
                            catch (Win32Exception ex) when (!request.flagClosure.isEnabled && ex.NativeErrorCode == 19)
                            {
                                // Error 19 is caught only when isEnabled is false, as with
                                // MenuItem19 and MenuItem20, and the loop then goes on to the next
                                // disk. Because the awaited call threw, errorMessage is still
                                // null, so the fallback text is shown. Other exceptions leave the
                                // loop and skip the remaining disks.
                                ShowDiskWarning(request.disk, errorMessage ?? ResourceStrings.tds(114919114));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures not caught above are written to the log and shown as one warning.
                    string message = ResourceStrings.tds(114919128) + ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLog(message);
                    System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114895891),
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            finally
            {
                IsEnabled = true;
                SignalListRefresh();
            }
        }
        #endregion

        /// <summary>
        /// Asks for an image path and then a whole-number size, and passes both to
        /// CreateDiskImageAsync.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:删除未使用的参数")]
        private async void CreateDisk_Click(object sender, RoutedEventArgs e)
        {
            // The dialog appends this extension when the user types a name without one.
            string defaultExt = ResourceStrings.tds(114929580);
            string imagePath = null;
            try
            {
                var dialog0 = new System.Windows.Forms.SaveFileDialog();
                try
                {
                    dialog0.Title = ResourceStrings.tds(114919195);
                    dialog0.Filter = this.NewImageFilter;
                    // ClientGuid makes Windows keep this dialog's remembered folder and settings
                    // apart from other file dialogs.
                    dialog0.ClientGuid = DiskImageTasks.GetSaveDialogGuid();
                    dialog0.DefaultExt = defaultExt;
                    dialog0.OverwritePrompt = true;
                    if (dialog0.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    imagePath = dialog0.FileName;
                }
                finally
                {
                    // The finally block disposes the dialog on every path, including the early
                    // return when the user cancels.
                    if (dialog0 != null)
                        dialog0.Dispose();
                }
                // The VB InputBox returns an empty string on Cancel, so cancelling and a blank
                // answer both end the command without a message.
                var inp0 = Microsoft.VisualBasic.Interaction.InputBox(ResourceStrings.tds(114919271), ResourceStrings.tds(114919337), string.Empty, -1, -1);
                if (string.IsNullOrWhiteSpace(inp0))
                    return;
                var inpgb = long.TryParse(inp0, out var gb);
                // Non-numeric, zero or negative input is rejected and the warning quotes the text
                // that was entered.
                if (!inpgb || gb <= 0)
                {
                    System.Windows.MessageBox.Show(this, ResourceStrings.tds(114919350) + inp0 + ResourceStrings.tds(114900247), ResourceStrings.tds(114895891),
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // Shifting left by 20 multiplies by 1,048,576, so 4 becomes 4,194,304 bytes. An
                // input of 2^43 or more shifts bits into the sign bit, and nothing checks the
                // result.
                gb <<= 20;
                await CreateDiskImageAsync(imagePath, gb);
            }
            catch (Exception ex)
            {
                DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex));
                // If the failure happened before a file was chosen, imagePath is still null here.
                System.Windows.MessageBox.Show(this, ResourceStrings.tds(114919323) + imagePath + ResourceStrings.tds(114895849) + ExceptionFormatter.Format(ex), ResourceStrings.tds(114895891),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Rounds the size, picks a builder from the file extension, initializes the new image if
        /// it is large enough, and then mounts it.
        /// </summary>
        private async Task CreateDiskImageAsync(string imagePath, long imageSize)
        {
            var info = new DiskImageInfo();
            info.fileSystem = imagePath;
            info.length = imageSize;

            // This check runs before any file is created.
            if (DiskMountTasks.GetAdapter() == null)
            {
                throw new InvalidOperationException();
            }

            // The mask -2097152 clears the low 21 bits, which rounds down to a multiple of
            // 2,097,152; for example, 5,000,000 becomes 4,194,304, and any size under 2,097,152
            // becomes 0.
            info.length &= -2097152L;
            info.geometry = DiscUtils.Geometry.FromCapacity(info.length, 512);
            VirtualDisk disk = null;
            // The extension is stored without its dot and in upper case, so "disk.abc" gives
            // "ABC".
            info.devicePath = Path.GetExtension(info.fileSystem.AsSpan()).TrimStart('.').ToString().ToUpperInvariant();
            var providerType = DevioServiceFactory.ProviderType.None;

            var extension = info.devicePath;
            // Extensions in this first group use the DiscUtils provider and are built by ynh. The
            // second group keeps provider None and is built by akeg. Any other extension throws
            // before a wait box opens.
            if (extension == ResourceStrings.tds(114924387)
                || extension == ResourceStrings.tds(114924413)
                || extension == ResourceStrings.tds(114924407)
                || extension == ResourceStrings.tds(114924467)
                || extension == ResourceStrings.tds(114924430))
            {
                providerType = DevioServiceFactory.ProviderType.DiscUtils;
                disk = await Task.Run(() => info.ynh());
            }
            else if (extension == ResourceStrings.tds(114924441)
                || extension == ResourceStrings.tds(114924353)
                || extension == ResourceStrings.tds(114924379)
                || extension == ResourceStrings.tds(114924373)
                || extension == ResourceStrings.tds(114924463)
                || extension == ResourceStrings.tds(114924473))
            {
                disk = await Task.Run(() => info.akeg());
            }
            else
            {
                throw new NotSupportedException(ResourceStrings.tds(114924434) + info.devicePath + ResourceStrings.tds(114924517));
            }

            using (var messageBox = new ImDialogs::AsyncMessageBox(this, ResourceStrings.tds(114904769)))
            {
                // Disposing the created disk releases it before CreateDiskAsync opens the same
                // file again.
                using (disk)
                {
                    // Only images of at least 4,194,304 bytes get a partition table and an NTFS
                    // volume, and smaller ones stay blank.
                    if (info.length >= 4194304L)
                    {
                        var partitionStyle = Ralverio.ImageMounter.IO.Native.PARTITION_STYLE.MBR;
                        // MBR sector fields are 32 bits wide, so a sector count of uint.MaxValue
                        // or more switches to GPT; with 512-byte sectors this starts near 2 TiB.
                        if (disk.Capacity / disk.SectorSize >= uint.MaxValue)
                        {
                            partitionStyle = Ralverio.ImageMounter.IO.Native.PARTITION_STYLE.GPT;
                        }
                        await DiscUtilsInteraction.InitializeVirtualDiskAsync(disk, info.geometry, partitionStyle, InitializeFileSystem.NTFS, null, CancellationToken.None);
                    }
                }

                // A null service means nothing was mounted, so no host is created.
                var service = await DiskImageTasks.CreateDiskAsync(this, DiskMountTasks.GetAdapter(), info.fileSystem,
                    DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal, providerType, false, DeviceFlags.None,
                    (uint)info.geometry.BytesPerSector, true, false, true, AppEnvironment.GetSettings(), false, false);

                if (service != null)
                {
                    // The host records the path, access and service of the new mount before it is
                    // queued and selected in the list.
                    var host = new VirtualDiskHost();
                    host.SetDisplayName(info.fileSystem);
                    host.SetImagePath(info.fileSystem);
                    host.SetIsMounted(true);
                    host.SetAccess(DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal);
                    host.SetIsPhysicalDisk(true);
                    host.SetDeviceFlags(DeviceFlags.None);
                    host.SetService(service);
                    host.SetFakeDiskSignature(false);
                    QueueForSelection(host);
                    SelectHost(host);
                }
            }
        }

        // The save dialog's filter: the image formats that a blank disk can be created as.
        private string NewImageFilter => string.Join("|", new[] { 114924387, 114924413, 114924407, 114924467, 114924430, 114924441, 114924353, 114924379, 114924373, 114924463, 114924473 }
            .Select(id => ResourceStrings.tds(id))
            .Select(extension => $"{extension}|*.{extension}"));

        /// <summary>
        /// Runs request.yum on the thread pool and sends status to statusReporter at least every
        /// 600 ms until it finishes. The final await rethrows any failure, and on success the
        /// method returns null.
        /// </summary>
        public async Task<string> MountVscItemAsync(
          bool isForced, vi.VSCMountItem vscMountItem, VirtualDiskHost options, string imagePath, CancellationToken token, MainForm2 statusReporter)
        {
            var request = new MountRequest();
            request.isMounted = isForced;
            request.mountItem = vscMountItem;
            request.volume = options;
            request.path = imagePath;
            request.window = this;

            if (DiskMountTasks.GetAdapter() == null)
            {
                throw new InvalidOperationException();
            }

            var status = string.Empty;
            // A token passed to Task.Run only stops the task from starting if the token is already
            // cancelled. It does not interrupt yum once yum is running.
            var pendingTask = Task.Run(request.yum, token);

            do
            {
                statusReporter.SetMessage(status);
                // WhenAny does not throw when pendingTask faults, so the loop ends normally and
                // the following await raises the error.
                await Task.WhenAny(Task.Delay(600, CancellationToken.None), pendingTask);
            }
            while (!pendingTask.IsCompleted);

            await pendingTask;
            return null;
        }
    }
}
