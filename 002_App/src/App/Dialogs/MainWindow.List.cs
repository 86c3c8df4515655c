/*
 * Keeps the window's list of mounted virtual disks current and acts on it.
 * RefreshMountedImagesAsync loads the disks on a worker thread, then loops: it waits on
 * refreshEvent and reloads, stopping once isClosing is set. Mount actions (dropped files or
 * MountNewImage) signal that event when they finish. DisplayDisksAsync joins each loaded disk to
 * its VirtualDiskHost, takes in hosts queued in pendingItems, and restores the selection.
 * ShowSelectedDiskPaths builds path text for the selected disks and shows it in an editor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;
using MessageBox = System.Windows.MessageBox;
namespace App.Dialogs
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// async void, so every failure, including one from the worker task, is caught here and
        /// shown in an error box rather than propagated.
        /// </summary>
        private async void ShowSelectedDiskPaths()
        {
            try
            {
                var holder = new DiskArrayHolder();

                // The selection is read and materialized on the UI thread; the worker in Task.Run
                // only reads the array stored in holder.
                holder.disks = GetEncryptableVolumes(EnumerateSelectedDevices()).ToArray();

                string paths = await Task.Run(holder.BuildPathText);

                PathEditorWindow editor = new PathEditorWindow { Title = ResourceStrings.GetString(114918718) };
                editor.SetPath(paths);
                editor.Owner = this;
                editor.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ResourceStrings.GetString(114918661) + ExceptionFormatter.Format(ex), ResourceStrings.GetString(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Files are mounted one at a time, each awaited before the next. The finally block signals
        /// a single list refresh even if a mount throws partway through.
        /// </summary>
        protected override async void OnDrop(DragEventArgs e)
        {
            HandleDrop(e);

            // Drops with no file list, or an empty one, return before the try, so no refresh is
            // signalled.
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] files || files.Length == 0)
            {
                return;
            }

            try
            {
                foreach (var file in files)
                {
                    await MountImageFileAsync(file);
                }
            }
            finally
            {
                SignalListRefresh();
            }
        }

        /// <summary>
        /// Runs for the window's lifetime. The first load runs inside the outer try, and a failure
        /// there logs the error, shows it and closes the window. After that, each reload has its
        /// own try, so a failed reload is only logged and the loop goes on waiting.
        /// </summary>
        private async Task RefreshMountedImagesAsync()
        {
            try
            {
                BeginRefresh();

                // The method group is turned into a delegate once, stored in the static field, and
                // reused on later calls.
                var items = await Task.Run(PredicateCache.OlFactory1 ??= PredicateCache.Instance.LoadMountedImages);

                // Checked after every background load so that a window already closing is not
                // updated.
                if (isClosing)
                {
                    return;
                }

                await DisplayDisksAsync(items);

                for (; ; )
                {
                    await refreshEvent.WaitAsync();

                    if (isClosing)
                    {
                        return;
                    }

                    BeginRefresh();

                    try
                    {
                        items = await Task.Run(PredicateCache.OlFactory2 ??= PredicateCache.Instance.ReloadMountedImages);

                        if (isClosing)
                        {
                            return;
                        }

                        await DisplayDisksAsync(items);
                    }
                    catch (Exception ex)
                    {
                        DiskMountTasks.WriteLog(ResourceStrings.GetString(114923782) + ex.JoinMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ExceptionFormatter.Format(ex);
                DiskMountTasks.WriteLog(ResourceStrings.GetString(114923893) + message);
                MessageBox.Show(this, ResourceStrings.GetString(114923942) + message, ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                Close();
            }
        }

        private async void MountNewImage()
        {
            try
            {
                await MountImageFileAsync(string.Empty);
            }
            finally
            {
                SignalListRefresh();
            }
        }

        // The list is being loaded.
        private void BeginRefresh()
        {
            ProgressBar.IsIndeterminate = true;
        }

        // Shows the disks. Each takes the host that serves it: one this window held before, or
        // one mounted since the last load; the last one mounted is selected.
        private Task DisplayDisksAsync(MountedDiskStateView[] items)
        {
            var hosts = GetMountedDevices()
                .Select(view => view.ServiceListItem)
                .OfType<VirtualDiskHost>()
                .ToList();

            VirtualDiskHost mounted = null;

            // Drains every host queued since the last display. Each one is registered and added to
            // the candidates. With A then B queued, both are added and B is the one selected
            // later.
            while (pendingItems.TryDequeue(out var host))
            {
                DiskMountTasks.AddHost(host);
                hosts.Add(host);
                mounted = host;
            }

            foreach (var item in items)
            {
                // Takes the first host whose service has a disk device named like this item's
                // path, ignoring case. Hosts from the old list come before new ones. An item with
                // no match gets a null ServiceListItem and keeps its own ImagePath.
                var owner = hosts.Find(host => host.GetVirtualDiskService() is { HasDiskDevice: true } service
                    && string.Equals(service.GetDiskDeviceName(), item.DevicePath, StringComparison.OrdinalIgnoreCase));

                item.ServiceListItem = owner;
                item.ImagePath = owner?.GetImagePath() ?? item.ImagePath;
            }

            // The disks that were selected and are still there stay selected.
            var selected = EnumerateSelectedDevices().Select(view => view.DevicePath).ToList();

            // The selection was read above, before this assignment replaces the list contents.
            MountedImagesList.ItemsSource = items;

            foreach (var item in items.Where(item => selected.Contains(item.DevicePath, StringComparer.OrdinalIgnoreCase)))
            {
                MountedImagesList.SelectedItems.Add(item);
            }

            // Runs after the restored selection, so the newest mounted host is selected in
            // addition to it.
            if (mounted != null)
            {
                SelectHost(mounted);
            }

            ProgressBar.IsIndeterminate = false;

            // Nothing here is awaited; all the work runs synchronously on the calling thread.
            return Task.CompletedTask;
        }

        private sealed partial class PredicateCache
        {
            /// <summary>
            /// Both fields start null and are set lazily by RefreshMountedImagesAsync.
            /// </summary>
            public static Func<MountedDiskStateView[]> OlFactory1;

            public static Func<MountedDiskStateView[]> OlFactory2;

            // The disks on the adapter, with their image, access and volumes, and where
            // these are mounted.
            internal MountedDiskStateView[] LoadMountedImages()
            {
                var adapter = DiskMountTasks.GetAdapter();

                return adapter.GetDeviceList().Select(number =>
                {
                    var disk = adapter.QueryDevice(number);
                    // Access is taken from the service when it is a DevioServiceBase. Otherwise it
                    // is the enum's default value, which still gets a string.
                    var access = (disk.Service as Ralverio.ImageMounter.Devio.Server.Services.DevioServiceBase)?.DiskAccess ?? default;

                    return new MountedDiskStateView
                    {
                        DeviceProperties = new DeviceProperties { DeviceNumber = number, WriteOverlayImageFile = disk.WriteOverlayImagePath },
                        DevicePath = disk.DevicePath,
                        DeviceName = System.IO.Path.GetFileName(disk.DevicePath),
                        ImagePath = disk.ImagePath,
                        DiskAccess = access,
                        DiskAccessString = access.ToString(),
                        Volumes = NativeFileIO.EnumerateDiskVolumes(disk.DevicePath).ToArray(),
                        MountPoints = NativeFileIO.EnumerateDiskVolumesMountPoints(disk.DevicePath).ToArray()
                    };
                }).ToArray();
            }

            /// <summary>
            /// Same query as the first load; kept as a separate method so it is cached in its own
            /// field.
            /// </summary>
            internal MountedDiskStateView[] ReloadMountedImages()
            {
                return LoadMountedImages();
            }
        }
    }
}
