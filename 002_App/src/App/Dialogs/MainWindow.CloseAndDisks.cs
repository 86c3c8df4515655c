/*
 * Attaches selected disks to a virtual machine over WMI, opens an image file, and closes the main
 * window once settings are saved and running hosts have been waited on. ProcessDisksAsync walks
 * the disk items under one progress session; a shared BatchContext is referenced by a per-disk
 * BatchItemState, and the device path prefix picks one of two attach paths. CloseWindowAsync saves
 * registry values, waits on dialogs for hosts whose service is still live, then stops the
 * background task before closing. MountPointAssigner queues each host it gets and gives the host's
 * first volume a free drive letter when none appears in time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Views;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LorreVan.Utils.ViewClass;
using LTRData.Extensions.Formatting;
using WindowsFormsMessageBox = System.Windows.Forms.MessageBox;
using WindowsFormsMessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using WindowsFormsMessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using WindowsFormsMessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
{
    /// <summary>
    /// Any return or exception inside the loop ends the whole batch, not just the current disk; a
    /// virtual machine that cannot be found ends it silently.
    /// </summary>
    private async Task ProcessDisksAsync(VMItem item, IEnumerable<DiskStateView> items)
    {
        // One context is shared by every per-disk state: it carries the session, the cancellation
        // token, the VM item and a lazily cached session filter.
        var context = new BatchContext();
        context.vmItem = item;
        var scope = WmiDiskHelper.GetScope(null);

        using var cancellationSource = new CancellationTokenSource();

        // The progress session is disposed when the method leaves, including on the early returns
        // below.
        using (context.session = new MainForm2())
        {
            using var operation = WmiDiskHelper.GetVirtualMachine(scope, context.vmItem.GetId().ToString());

            if (operation == null)
            {
                return;
            }

            context.cancellationToken = cancellationSource.Token;
            // Every WMI job call below gets this same poller, which is built on context.ymn with
            // an argument of 200.
            var handler = WmiOperations.CreateJobPoller(new Action<WmiObject3>(context.ymn), 200);
            context.session.ShowProgress(this, cancellationSource);
            context.session.SetCaption(ResourceStrings.tds(114926371));

            foreach (var diskItem in items)
            {
                var state = new BatchItemState();
                state.volumeClosure = context;
                state.diskItem = diskItem;

                // Items with no device path are skipped without any status message.
                if (state.diskItem.DevicePath == null)
                {
                    continue;
                }

                state.volumeClosure.session.SetStatus(ResourceStrings.tds(114926342) + state.diskItem.ImagePath + ResourceStrings.tds(114926359));

                // First path: the disk is reached through a drive-letter volume, and the virtual
                // machine must report generation G1 or the batch stops with a warning.
                if (state.diskItem.DevicePath.StartsWith(ResourceStrings.tds(114929574), StringComparison.OrdinalIgnoreCase))
                {
                    var mode = WmiDiskHelper.GetGeneration(operation);

                    if (mode != ConnectMode.G1)
                    {
                        WindowsFormsMessageBox.Show(state.volumeClosure.session, ResourceStrings.tds(114926452), Title, WindowsFormsMessageBoxButtons.OK, WindowsFormsMessageBoxIcon.Exclamation);
                        return;
                    }

                    // zir accepts a mount point whose second character is a colon, so "E:\" is
                    // picked and a folder mount point is not.
                    var mountPoint = state.diskItem.MountPoints?.FirstOrDefault(PredicateCache.Instance.zir);

                    if (mountPoint == null || mountPoint.Length < 2)
                    {
                        WindowsFormsMessageBox.Show(state.volumeClosure.session, ResourceStrings.tds(114926491), Title, WindowsFormsMessageBoxButtons.OK, WindowsFormsMessageBoxIcon.Exclamation);
                        return;
                    }

                    // Only the first two characters are used in the query, so "E:\" becomes "E:".
                    var resultState = ((IEnumerable)WmiObjectWrapper13.GetInstances((System.Management.ManagementScope)null, $"{ResourceStrings.tds(114926547)}{mountPoint.AsSpan(0, 2)}{ResourceStrings.tds(114900247)}"))
                        .OfType<WmiObjectWrapper13>()
                        .FirstOrDefault();

                    if (resultState == null)
                    {
                        return;
                    }

                    // Controller index 1 and child slot 1 are looked up; if the slot is empty a
                    // resource is attached and the lookup is repeated, otherwise the existing
                    // resource goes through EnumerateAndRemoveAsync first.
                    var record = WmiDiskHelper.GetController(operation, ResourceStrings.tds(114926115), 1);
                    var pendingState = record == null ? null : WmiDiskHelper.GetChildResource(record, 1);

                    if (pendingState == null)
                    {
                        await WmiOperations.AttachWithPathsAsync(operation, ResourceStrings.tds(114926115), 1, 1, ResourceStrings.tds(114931125), null, handler, state.volumeClosure.cancellationToken);

                        record = WmiDiskHelper.GetController(operation, ResourceStrings.tds(114926115), 1);
                        pendingState = record == null ? null : WmiDiskHelper.GetChildResource(record, 1);
                    }
                    else
                    {
                        await WmiOperations.EnumerateAndRemoveAsync(pendingState, handler, state.volumeClosure.cancellationToken);
                    }

                    // If the slot is still empty after the attach attempt, this disk is skipped
                    // without an error.
                    if (pendingState != null)
                    {
                        await WmiOperations.ExecuteQueryAsync(operation, ResourceStrings.tds(114926099), pendingState, resultState.abnv, handler, state.volumeClosure.cancellationToken);
                    }

                    continue;
                }

                // Device paths that match neither prefix are ignored.
                if (!state.diskItem.DevicePath.StartsWith(ResourceStrings.tds(114907212), StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                bool? offline;

                // The disk handle is opened read-write only to read its offline policy, and it is
                // closed before any prompt is shown.
                using (var diskDevice = new DiskDevice(state.diskItem.DevicePath, FileAccess.ReadWrite))
                {
                    offline = diskDevice.DiskPolicyOffline;
                }

                // The prompt appears only when the policy is known and the disk is online; a null
                // policy skips it.
                if (!offline.GetValueOrDefault() && offline.HasValue)
                {
                    var dialogResult = WindowsFormsMessageBox.Show(state.volumeClosure.session, ResourceStrings.tds(114926159) + state.diskItem.DeviceName + ResourceStrings.tds(114926175), ResourceStrings.tds(114925838), WindowsFormsMessageBoxButtons.YesNoCancel, WindowsFormsMessageBoxIcon.Exclamation, WindowsFormsMessageBoxDefaultButton.Button1);

                    // Cancel aborts the whole batch by throwing, Yes runs state.yib on the thread
                    // pool before continuing, and No continues without it.
                    switch (dialogResult)
                    {
                        case System.Windows.Forms.DialogResult.Cancel:
                            throw new OperationCanceledException();

                        case System.Windows.Forms.DialogResult.Yes:
                            state.volumeClosure.session.SetStatus(ResourceStrings.tds(114925845));
                            await Task.Run<(string, bool)>(state.yib, state.volumeClosure.cancellationToken);
                            break;
                    }
                }

                state.volumeClosure.session.SetStatus(ResourceStrings.tds(114925938));

                // The disk number is the text after the first 17 characters, parsed with the
                // invariant culture; a non-numeric tail throws FormatException.
                int diskNumber = int.Parse(state.diskItem.DevicePath.AsSpan(17), NumberFormatInfo.InvariantInfo);

                string targetName = ResourceStrings.tds(114925987);
                int targetIndex = 0;
                // By default the disk goes to target index 0 at the offset that ahkg computes.
                int targetOffset = WmiDiskHelper.ahkg(operation, targetName, targetIndex);

                // When EnabledState is 3, the computed offset is discarded and the index-1 target with
                // offset 0 is used. Only the other branch may ask the user to confirm.
                if ((int)operation.EnabledState == 3)
                {
                    targetName = ResourceStrings.tds(114926115);
                    targetIndex = 1;
                    targetOffset = 0;
                }
                else
                {
                    // The filter delegate is created on first use and cached in the shared
                    // context, so later disks reuse it; if no session matches, the default pair
                    // yields a null Value.
                    var session = GetRunningSessions()
                        .FirstOrDefault(state.volumeClosure.entryFilter ??= new Func<KeyValuePair<Guid, Session2>, bool>(state.volumeClosure.ymn))
                        .Value;

                    // Confirmation is asked only when a matching session does not use a
                    // differencing disk; any answer but Yes ends the batch.
                    if (session != null && !session.Configuration.UseDifferencingDisk)
                    {
                        var messageBoxResult = System.Windows.MessageBox.Show(ResourceStrings.tds(114925973), Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                        if (messageBoxResult != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }
                }

                Trace.WriteLine($"{ResourceStrings.tds(114927571)}{diskNumber}{ResourceStrings.tds(114927166)}{targetName}{ResourceStrings.tds(114927211)}{targetIndex}{ResourceStrings.tds(114909087)}{targetOffset}");

                // A missing physical disk throws DriveNotFoundException, which ends the batch.
                using var service = WmiDiskHelper.GetPhysicalDisk(operation.Scope, diskNumber)
                    ?? throw new DriveNotFoundException(ResourceStrings.tds(114927204));

                await WmiOperations.AttachWithPathsAsync(operation, targetName, targetIndex, targetOffset, ResourceStrings.tds(114927892), service.GetPath().Path, handler, state.volumeClosure.cancellationToken);
            }
        }
    }

    /// <summary>
    /// When AppEnvironment.aeri is false, the about window is shown in place of the file dialog.
    /// </summary>
    private async Task OpenImageAsync(string message)
    {
        if (!AppEnvironment.aeri)
        {
            AboutWindow2.OpenAbout(this);
            return;
        }

        try
        {
            var options = DiskImageTasks.AskOpenImageFile(this, message);

            // A null result means nothing was chosen, so no command runs.
            if (options == null)
            {
                return;
            }

            await OnCommandInvoked(options);
        }
        catch (Exception exception)
        {
            // A cancellation anywhere among the enumerated exceptions ends the method silently;
            // other errors are traced and shown.
            if (exception.Enumerate().OfType<OperationCanceledException>().Any())
            {
                return;
            }

            Trace.WriteLine(ExceptionFormatter.Format(exception));
            System.Windows.MessageBox.Show(this, exception.JoinMessages(), ResourceStrings.tds(114948793), MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }

    private async Task CloseWindowAsync()
    {
        bool cancelled = false;

        try
        {
            // A failed save is logged and shown but does not stop the close.
            await Task.Run(RegistryValueLoader.SaveValues);
        }
        catch (Exception ex)
        {
            DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex));
            System.Windows.MessageBox.Show(this, ResourceStrings.tds(114943676) + ex.JoinMessages(), ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        try
        {
            // Any exception while waiting on hosts sets cancelled, which keeps the window open.
            var hosts = DiskMountTasks.GetHosts();

            if (hosts.Length != 0)
            {
                Trace.WriteLine(ResourceStrings.tds(114943719));

                // The message box stays up while the hosts are awaited and is disposed when this
                // block ends.
                using var messageBox = new AsyncMessageBox((System.Windows.Forms.IWin32Window)this, ResourceStrings.tds(114904769));

                // ziq skips hosts whose service is missing or disposed; the dialogs for the rest
                // are awaited together.
                await Task.WhenAll(hosts
                    .Where(PredicateCache.Instance.ziq)
                    .Select<VirtualDiskHost, Task>(ShowDialogAsync));
            }
        }
        catch (Exception ex2)
        {
            cancelled = true;
            DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex2));
            System.Windows.MessageBox.Show(this, ResourceStrings.tds(114943711) + ex2.JoinMessages(), ex2.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        if (cancelled)
        {
            // On failure the busy flag is cleared and the list refreshed, so the window returns to
            // normal use.
            isBusy = false;
            SignalListRefresh();
            return;
        }

        if (backgroundTask != null)
        {
            // The event is signalled so the background task can finish, and it is awaited before
            // closing.
            refreshEvent.Set();
            await backgroundTask;
        }

        // isClosing is set only after every wait above has finished, just before Close.
        isClosing = true;
        Close();
    }

    private sealed partial class MountPointAssigner
    {
        public MountWorkClosure Settings;

        public CancellationToken CancelToken;

        // The last path reported by the work; the progress loop shows it.
        public string Path;

        /// <summary>
        /// Created once on first use and then reused as the report callback.
        /// </summary>
        public Action<string> Report;

        internal void zwx(string path)
        {
            Path = path;
        }

        internal async Task AssignMountPointsAsync()
        {
            // enumerateFunc receives the session, the token and the report callback; a null result
            // means there are no hosts to process.
            var hosts = Settings.enumerateFunc(Settings.session, CancelToken, Report ??= new Action<string>(zwx));

            if (hosts == null)
            {
                return;
            }

            foreach (var current in hosts)
            {
                // Each host is queued and a refresh requested before any mount work, so the list
                // updates even if mounting fails.
                Settings.window.pendingItems.Enqueue(current);
                Settings.window.OnRefreshRequested(current);

                var currentPath = NativeFileIO.EnumerateDiskVolumes(ResourceStrings.tds(114888752) + current.GetVirtualDiskService().GetDiskDeviceName()).FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(currentPath))
                {
                    // Polls up to 5 times with 800 ms between tries, about 4 seconds in all, for
                    // the volume to get a mount point.
                    for (int index = 0; index < 5 && !NativeFileIO.EnumerateVolumeMountPoints(currentPath).Any(); index++)
                    {
                        Trace.WriteLine(ResourceStrings.tds(114927622) + currentPath + ResourceStrings.tds(114927739));
                        await Task.Delay(800).ConfigureAwait(false);
                    }

                    if (!NativeFileIO.EnumerateVolumeMountPoints(currentPath).Any())
                    {
                        // A zero character means no free drive letter, and the volume is then left
                        // without one.
                        char c = NativeFileIO.FindFirstFreeDriveLetter();

                        if (c != 0)
                        {
                            string text = $"{c}{ResourceStrings.tds(114927694)}";

                            try
                            {
                                NativeFileIO.SetVolumeMountPoint(text, currentPath);
                            }
                            catch (Exception ex)
                            {
                                DiskMountTasks.WriteLogFileAsync($"{ResourceStrings.tds(114927687)}{text}{ResourceStrings.tds(114927801)}{currentPath}{ResourceStrings.tds(114895849)}{ExceptionFormatter.Format(ex)}", default(CancellationToken));
                            }
                        }
                    }
                }

                // Each host is added as a child when a progress closure exists, including hosts
                // whose volume was not found.
                Settings.progressClosure?.Children.Add((IDisposableChildren)current);
            }
        }
    }

    private sealed partial class PredicateCache
    {
        // A mount point that is a drive letter.
        internal bool zir(string mountPoint)
        {
            // "E:\" passes, while "E" and "\\?\Volume..." do not.
            return mountPoint.Length >= 2 && mountPoint[1] == ':';
        }

        // A host whose disk is still served.
        internal bool ziq(VirtualDiskHost host)
        {
            // A null service fails the pattern as well as a disposed one.
            return host.GetVirtualDiskService() is { IsDisposed: false };
        }
    }
}
