using System;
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
        private async void MountSelectedVolumes()
        {
            if (!AppEnvironment.aeri)
            {
                AboutWindow2.OpenAbout(this);
                return;
            }

            foreach (var item in akdr())
            {
                var context = new MountContext2();
                context.Disk = item;
                context.Title = null;
                context.Stream = null;

                // Source priority: an open image stream first, then the service target path when
                // the device path has the given prefix, then the device path itself.
                DiskImageHandle? handle = item.ServiceListItem?.Service as DiskImageHandle;

                Stream? stream = handle?.ajnl();

                if (stream is not null)
                {
                    context.Stream = stream;
                }
                else if (item.ServiceListItem?.TargetPath is not null && item.DevicePath.StartsWith(ResourceStrings.tds(114917595), StringComparison.Ordinal))
                {
                    context.Title = item.ServiceListItem.TargetPath;
                }
                else
                {
                    context.Title = item.DevicePath;
                }

                PreviewWindow? dialog = null;

                try
                {
                    // Up to two passes. The first locks every in-use volume. The second re-checks,
                    // and if any volume is still in use, it returns from the whole method, so the
                    // remaining checked disks are not mounted.
                    for (var pass = 0; pass <= 1; pass++)
                    {
                        var lockedAny = false;

                        foreach (var volumePath in context.Disk.Volumes ?? Array.Empty<string>())
                        {
                            try
                            {
                                using VolumeHandle volume = VolumeOpener.hqy(volumePath);

                                // A volume counts as in use only when abvk is false and the sixth
                                // element of the eep result is nonzero.
                                var inUse = !volume.abvk && (await volume.eep(0u)).Item6 != 0;

                                if (inUse)
                                {
                                    lockedAny = true;

                                    if (pass > 0)
                                    {
                                        return;
                                    }

                                    await VolumeLocker.aaca(volume);

                                    ygm();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one volume is logged and the loop moves on to the
                                // next volume.
                                DiskActions.ailo(ResourceStrings.tds(114917425) + ExceptionFormatter.Format(ex));
                            }
                        }

                        // No volume was in use on this pass, so no re-check is needed.
                        if (!lockedAny)
                        {
                            break;
                        }
                    }

                    dialog = await PreviewWindow.OpenAsync(ResourceStrings.tds(114917487), default);

                    var progress = new MainForm2();
                    progress.iks(ResourceStrings.tds(114917490));
                    progress.ikr(ResourceStrings.tds(114917458));

                    using (progress)
                    using (var cancellation = new CancellationTokenSource())
                    {
                        // The token is stored in the context before the task runs, so zqk can
                        // observe cancellation from the progress dialog.
                        context.CancelToken = cancellation.Token;

                        progress.ikr(dialog, cancellation);

                        dialog.HtmlContent = await Task.Run<string>(context.zqk, context.CancelToken);
                    }
                }
                catch (Exception ex)
                {
                    var message = ExceptionFormatter.Format(ex);
                    DiskActions.ailo(message);
                    // Every failure is logged, but cancellations skip the message box.
                    if (!ex.Enumerate().OfType<OperationCanceledException>().Any()) global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Warning);
                    // The dialog is closed only when mounting fails.
                    dialog?.Close();
                }
            }
        }

        private async void ProcessDisks_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (!AppEnvironment.aeri)
            {
                ygi(sender, e);
                return;
            }

            foreach (var item in akdr())
            {
                DiskLease.aipu(item);

                try
                {
                    try
                    {
                        using AsyncMessageBox messageBox = new(this, ResourceStrings.tds(114904769));

                        ygi();

                        await DiskActions.lhx(this, item.DevicePath);
                    }
                    catch (Exception ex)
                    {
                        var message = ExceptionFormatter.Format(ex);
                        DiskActions.ailo(message);
                        if (!ex.Enumerate().OfType<OperationCanceledException>().Any()) global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114918766), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                finally
                {
                    // The lease is released even when the action throws.
                    DiskLease.aipv(item);
                }
            }
        }

        private static async Task<string> ExtractDriverAsync(CancellationToken cancellationToken)
        {
            // The OS architecture is part of the name, so each architecture gets its own embedded
            // package. A missing one throws NotSupportedException.
            var fileName = $"{ResourceStrings.tds(114923926)}{RuntimeInformation.OSArchitecture}{ResourceStrings.tds(114924003)}";

            using var resource = typeof(ResourceAnchor).Assembly.GetManifestResourceStream(ResourceStrings.tds(114924030) + fileName)
                ?? throw new NotSupportedException($"{ResourceStrings.tds(114923993)}{RuntimeInformation.OSArchitecture}{ResourceStrings.tds(114923574)}");

            var path = Path.Join(Path.GetTempPath(), fileName);

            // File.Create overwrites any earlier extraction. The file is closed when this method
            // returns, before the caller receives the path.
            using var file = File.Create(path);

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

            IsEnabled = false;

            try
            {
                await ygb();
            }
            finally
            {
                // The window is re-enabled even when the refresh throws.
                IsEnabled = true;
            }
        }

        private async void InstallDriverAndScan()
        {
            try
            {
                // A false result shows an error and skips the device scan.
                if (!await DiskImageTasks.InstallDriver(this, ExtractDriverAsync, CancellationToken.None))
                {
                    global::System.Windows.MessageBox.Show(this, ResourceStrings.tds(114918262), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // A non-null result ends the method without the scan.
                if (DiskActions.lhx(DelegateCache.zie ??= DelegateCache.DelegateFactory.zit) is not null)
                {
                    return;
                }

                // ??= builds each delegate once and reuses it afterwards.
                await ygb(DelegateCache.zif ??= DelegateCache.DelegateFactory.zip, (ServiceEntry?)null);
            }
            catch (Exception ex)
            {
                var message = ExceptionFormatter.Format(ex);
                DiskActions.lhx(message, default(CancellationToken));
                global::System.Windows.MessageBox.Show(this, message, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
