/*
 * Handles the devices selected in the main window in three ways: previewing a disk after unlocking
 * its BitLocker volumes, refreshing each device's volume information, and installing the adapter
 * driver from an embedded resource. After installing the driver, the window adopts the disks the
 * driver serves but the window does not yet hold. The handlers that take a selection start by
 * checking AppEnvironment.aeri; when it is false they open the about window or call ygi instead.
 * The driver path runs in order: extract the driver to the temp folder, install it, query it
 * through the cached zit delegate, then pass zip to RunHostGeneratorAsync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Dialogs;
using LTRData.Extensions.Formatting;

namespace App.Dialogs
{
    public sealed partial class MainWindow : System.Windows.Window, global::System.Windows.Forms.IWin32Window, global::System.Windows.Interop.IWin32Window
    {
        /// <summary>
        /// Each selected device gets its own MountContext2, its own unlock passes and its own
        /// preview window, one after another, since every await finishes before the next item
        /// starts.
        /// </summary>
        private async void MountSelectedVolumes()
        {
            if (!AppEnvironment.aeri)
            {
                AboutWindow2.OpenAbout(this);
                return;
            }

            foreach (var item in GetSelectedDevices())
            {
                var context = new MountContext2();
                context.Disk = item;
                context.Title = null;
                context.Stream = null;

                // The as cast yields null when the service is missing or is not a
                // DevioServiceBase, so stream stays null and the context falls back to a title.
                Ralverio.ImageMounter.Devio.Server.Services.DevioServiceBase? handle = item.ServiceListItem?.GetVirtualDiskService() as Ralverio.ImageMounter.Devio.Server.Services.DevioServiceBase;

                Stream? stream = handle?.OpenDiskStream(FileAccess.Read);

                // Exactly one source is set on the context. It is the open read stream when there
                // is one, otherwise the host's image path when the device path starts with the
                // given prefix, otherwise the raw device path.
                if (stream is not null)
                {
                    context.Stream = stream;
                }
                else if ((item.ServiceListItem as VirtualDiskHost)?.GetImagePath() is not null && item.DevicePath.StartsWith(ResourceStrings.tds(114917595), StringComparison.Ordinal))
                {
                    context.Title = ((VirtualDiskHost)item.ServiceListItem).GetImagePath();
                }
                else
                {
                    context.Title = item.DevicePath;
                }

                PreviewWindow? dialog = null;

                try
                {
                    // Up to two passes. The first runs the unlock tool on every locked BitLocker
                    // volume. The second re-checks, and if any volume is still locked, it reports
                    // the drive and stops the whole batch, as the other unlock loops do, so the
                    // remaining selected disks are not previewed.
                    for (var pass = 0; pass <= 1; pass++)
                    {
                        var lockedAny = false;

                        // A null Volumes list counts as empty, so lockedAny stays false and the
                        // first pass breaks out straight to the preview.
                        foreach (var volumePath in context.Disk.Volumes ?? Array.Empty<string>())
                        {
                            try
                            {
                                using ManagementObjectComponent volume = BitLockerNative.GetEncryptableVolume(volumePath);

                                // A volume counts as locked only when it has a BitLocker object and
                                // the sixth element (the status query's result code) is nonzero.
                                var inUse = !volume.IsEmpty && (await volume.ReadSixValuesAsync(0u)).Item6 != 0;

                                if (inUse)
                                {
                                    lockedAny = true;

                                    if (pass > 0)
                                    {
                                        global::System.Windows.MessageBox.Show(this, string.Concat(ResourceStrings.tds(114924491), volume.DeviceID, ResourceStrings.tds(114899216)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
                                        return;
                                    }

                                    // The unlock tool is awaited before the list refresh, so the
                                    // refresh sees the state after the tool has returned.
                                    await FveNative.RunFveToolAsync(volume);

                                    SignalListRefresh();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one volume is logged and the loop moves on to the
                                // next volume. If it happened after lockedAny was set, the second
                                // pass still runs.
                                DiskMountTasks.WriteLog(ResourceStrings.tds(114917425) + ExceptionFormatter.Format(ex));
                            }
                        }

                        // No volume was locked on this pass, so no re-check is needed.
                        if (!lockedAny)
                        {
                            break;
                        }
                    }

                    // The preview window is open before the progress dialog is shown, so the
                    // dialog can be shown over it.
                    dialog = await PreviewWindow.OpenAsync(ResourceStrings.tds(114917487), default);

                    var progress = new MainForm2();
                    progress.SetCaption(ResourceStrings.tds(114917490));
                    progress.SetStatus(ResourceStrings.tds(114917458));

                    // Both the progress dialog and the token source are disposed once the preview
                    // task ends, whether it completes, fails or is cancelled.
                    using (progress)
                    using (var cancellation = new CancellationTokenSource())
                    {
                        // The token is stored in the context before the task runs, so BuildPreviewAsync can
                        // observe cancellation from the progress dialog.
                        context.CancelToken = cancellation.Token;

                        progress.ShowProgress(dialog, cancellation);

                        // The HTML is built on the thread pool. If the token is already cancelled
                        // before the task starts, the await throws OperationCanceledException,
                        // which the catch below logs without a message box.
                        dialog.HtmlContent = await Task.Run<string>(context.BuildPreviewAsync, context.CancelToken);
                    }
                }
                catch (Exception ex)
                {
                    var message = ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLog(message);
                    // The error is always logged, but the message box is skipped when any
                    // exception returned by ex.Enumerate() is an OperationCanceledException.
                    if (!ex.Enumerate().OfType<OperationCanceledException>().Any()) global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Warning);
                    // The preview window is closed when its content fails.
                    dialog?.Close();
                }
            }
        }

        /// <summary>
        /// Refreshes volume information for each selected device in turn, holding the item's
        /// monitor while its refresh runs.
        /// </summary>
        private async void ProcessDisks_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (!AppEnvironment.aeri)
            {
                ygi(sender, e);
                return;
            }

            foreach (var item in GetSelectedDevices())
            {
                // Exit sits in the outer finally, so the monitor is released even if the catch
                // block itself throws.
                Monitor.Enter(item);

                try
                {
                    try
                    {
                        using AsyncMessageBox messageBox = new(this, ResourceStrings.tds(114904769));

                        SignalListRefresh();

                        await DiskMountTasks.RefreshDiskDeviceVolumeInfoAsync(item.DevicePath);
                    }
                    catch (Exception ex)
                    {
                        var message = ExceptionFormatter.Format(ex);
                        DiskMountTasks.WriteLog(message);
                        if (!ex.Enumerate().OfType<OperationCanceledException>().Any()) global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114918766), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                finally
                {
                    Monitor.Exit(item);
                }
            }
        }

        /// <summary>
        /// Builds the file name by putting RuntimeInformation.OSArchitecture between two fixed
        /// strings. On an X64 machine, for example, both the resource name and the temp file name
        /// carry X64 in the middle. An architecture with no embedded resource throws
        /// NotSupportedException naming that architecture.
        /// </summary>
        private static async Task<string> ExtractDriverAsync(CancellationToken cancellationToken)
        {
            var fileName = $"{ResourceStrings.tds(114923926)}{RuntimeInformation.OSArchitecture}{ResourceStrings.tds(114924003)}";

            using var resource = typeof(MainWindow).Assembly.GetManifestResourceStream(ResourceStrings.tds(114924030) + fileName)
                ?? throw new NotSupportedException($"{ResourceStrings.tds(114923993)}{RuntimeInformation.OSArchitecture}{ResourceStrings.tds(114923574)}");

            var path = Path.Join(Path.GetTempPath(), fileName);

            // File.Create overwrites any earlier copy with the same name. The stream is disposed
            // when the method returns, so the file is closed before the caller gets the path.
            using var file = File.Create(path);

            // The copy touches no UI, so its continuation does not need to return to the window's
            // thread.
            await resource.CopyToAsync(file, cancellationToken).ConfigureAwait(false);

            return path;
        }

        private async void RunDisabled_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (!AppEnvironment.aeri)
            {
                ygi(sender, e);
                return;
            }

            // The window stays disabled while the rescan runs. The finally block enables it again
            // even if the rescan throws.
            IsEnabled = false;

            try
            {
                await RescanAndReloadAsync();
            }
            finally
            {
                IsEnabled = true;
            }
        }

        private async void InstallDriverAndScan()
        {
            try
            {
                // A false result from the install shows an error and stops before any driver query
                // or scan.
                if (!await DiskImageTasks.InstallDriver(this, ExtractDriverAsync, CancellationToken.None))
                {
                    global::System.Windows.MessageBox.Show(this, ResourceStrings.tds(114918262), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The ??= operator creates the delegate on the first call and reuses it
                // afterwards. A non-null failure ends the method here without a message.
                if (DiskMountTasks.GetDriverQueryFailure(DelegateCache.versionFunc ??= PredicateCache.Instance.zit) is not null)
                {
                    return;
                }

                await RunHostGeneratorAsync(DelegateCache.zif ??= PredicateCache.Instance.zip, null);
            }
            catch (Exception ex)
            {
                var message = ExceptionFormatter.Format(ex);
                // Here the error is passed to WriteLogFileAsync and always shown, with no filter
                // for cancellation.
                DiskMountTasks.WriteLogFileAsync(message, default(CancellationToken));
                global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private sealed partial class PredicateCache
        {
            // The adapter driver's version; the query throws while the driver does not answer.
            internal Version zit() => DiskImageHelpers.DriverVersion;

            // The adapter driver's scan for the disks it serves that the window does not hold yet.
            internal IEnumerable<VirtualDiskHost> zip(MainForm2 progress, CancellationToken cancellationToken, Action<string> report)
            {
                // Because zip is an iterator, the adapter and the held list are fetched only when
                // enumeration starts, not when zip is called.
                var adapter = DiskMountTasks.GetAdapter();
                var held = DiskMountTasks.GetHosts().Select(host => host.GetVirtualDiskService()).ToList();

                foreach (var number in adapter.GetDeviceList())
                {
                    // Cancellation is checked before each device query and surfaces as
                    // OperationCanceledException to whoever is enumerating.
                    cancellationToken.ThrowIfCancellationRequested();

                    var disk = adapter.QueryDevice(number);
                    // Skips devices whose service is not a DevioServiceBase, as well as services
                    // that an existing host already returns, using List.Contains equality.
                    if (disk.Service is not Ralverio.ImageMounter.Devio.Server.Services.DevioServiceBase service || held.Contains(service))
                    {
                        continue;
                    }

                    // The image path is reported before the host is built and yielded, so progress
                    // text names the disk as it is adopted.
                    report(disk.ImagePath);

                    var host = new VirtualDiskHost();
                    host.SetDisplayName(disk.ImagePath);
                    host.SetImagePath(disk.ImagePath);
                    host.SetIsMounted(true);
                    host.SetAccess(service.DiskAccess);
                    host.SetDeviceFlags(service.AdditionalFlags);
                    host.SetService(service);
                    // Each host is marked mounted and carries the service's access and flags.
                    // Hosts are produced one at a time as the caller pulls them.
                    yield return host;
                }
            }
        }
    }
}
