/*
 * Walks the volumes behind the selected disks one by one, runs a start call on each and polls its
 * conversion status in a progress window until it reports fully decrypted, fails or is cancelled.
 * That routine, like the two smaller ones below it, is a hand-written async state machine: State
 * and the awaiter fields carry it across each await, and MoveNext jumps back to the matching point
 * from State. The two smaller routines await a single task and turn any exception into a message
 * box, one of them also writing it to the log. MountContext2 builds a text preview of a disk's
 * volumes, their file systems and root entries from a stream, a device or an image file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Dialogs;
using LorreVan.Utils.ViewClass;
using DiscUtils.Iso9660;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, IComponentConnector, IStyleConnector
{
    private partial struct ProgressPollingState : IAsyncStateMachine
    {
        /// <summary>
        /// -1 means running or not yet started, 0 to 4 mark the await to resume at, and -2 means
        /// completed; MoveNext treats anything outside 0 to 4 as a fresh start.
        /// </summary>
        public int State;

        public AsyncTaskMethodBuilder Builder;

        public MainWindow Owner;

        /// <summary>
        /// Filled once on a fresh start and walked with ItemIndex; both stay in fields so the walk
        /// survives every await.
        /// </summary>
        private ManagementObjectComponent[] Items;

        private int ItemIndex;

        private ManagementObjectComponent CurrentItem;

        /// <summary>
        /// The same object as CurrentItem, kept apart so the per-item finally can dispose it even
        /// though CurrentItem is read throughout.
        /// </summary>
        private ManagementObjectComponent CurrentItemResource;

        private TaskAwaiter<int> RefreshAwaiter;

        /// <summary>
        /// Shared by the 200 ms pause after the tool (state 1) and the 600 ms poll pause (state 4);
        /// only one of them is ever pending.
        /// </summary>
        private TaskAwaiter DelayAwaiter;

        private TaskAwaiter<uint> ResultAwaiter;

        /// <summary>
        /// Created only after the start call returns 0; it is handed to the progress window, and
        /// its token cancels the poll pause.
        /// </summary>
        private CancellationTokenSource CancelSource;

        private CancellationToken CancelToken;

        private MainForm2 Progress;

        /// <summary>
        /// Last caption shown, so the window is only updated when the rounded text actually
        /// changes.
        /// </summary>
        private string LastProgressText;

        /// <summary>
        /// Pending status read; Item1 is the conversion status and Item3 feeds the percentage
        /// arithmetic below.
        /// </summary>
        private TaskAwaiter<(uint, uint, uint, uint, uint, uint)> VerifyAwaiter;

        void IAsyncStateMachine.MoveNext()
        {
            int num = State;
            MainWindow owner = Owner;
            try
            {
                // The unsigned cast turns -1 and -2 into large values, so this branch only runs on
                // a fresh start and never on a resume into states 0 to 4.
                if ((uint)num > 4u)
                {
                    IEnumerable<MountedDiskStateView> views = owner.EnumerateSelectedDevices();
                    Items = GetEncryptableVolumes(views)
                        .ToArray();
                    ItemIndex = 0;
                }

                bool finished = false;

                // A resume must re-enter the loop body even if ItemIndex already equals
                // Items.Length, hence the state test ahead of the bounds test.
                while ((uint)num <= 4u || ItemIndex < Items.Length)
                {
                    if ((uint)num > 4u)
                    {
                        // Only a fresh pass picks the next item; on a resume CurrentItem already
                        // holds the item being worked on.
                        CurrentItem = Items[ItemIndex];
                        CurrentItemResource = CurrentItem;
                    }

                    bool failed = false;

                    try
                    {
                        // Resume states 0 and 1 belong to this block. On a fresh item it runs only
                        // when ProtectionStatus is at least 2.
                        if (num is 0 or 1 || (num < 0 && CurrentItem.ProtectionStatus >= 2u))
                        {
                            TaskAwaiter delayAwaiter;
                            if (num != 1)
                            {
                                TaskAwaiter<int> toolAwaiter;
                                if (num == 0)
                                {
                                    toolAwaiter = RefreshAwaiter;
                                    RefreshAwaiter = default;
                                    num = State = -1;
                                }
                                else
                                {
                                    // The int result of the tool is discarded by GetResult below;
                                    // only its completion and any exception it throws matter.
                                    toolAwaiter = FveNative.RunFveToolAsync(CurrentItem).GetAwaiter();
                                    if (!toolAwaiter.IsCompleted)
                                    {
                                        num = State = 0;
                                        RefreshAwaiter = toolAwaiter;
                                        Builder.AwaitUnsafeOnCompleted(ref toolAwaiter, ref this);
                                        return;
                                    }
                                }

                                toolAwaiter.GetResult();

                                // After the tool finishes there is a fixed 200 ms pause before the
                                // item is reloaded and its ProtectionStatus is read again.
                                delayAwaiter = Task.Delay(200).GetAwaiter();
                                if (!delayAwaiter.IsCompleted)
                                {
                                    num = State = 1;
                                    DelayAwaiter = delayAwaiter;
                                    Builder.AwaitUnsafeOnCompleted(ref delayAwaiter, ref this);
                                    return;
                                }
                            }
                            else
                            {
                                delayAwaiter = DelayAwaiter;
                                DelayAwaiter = default;
                                num = State = -1;
                            }

                            delayAwaiter.GetResult();

                            Validator.Reload(CurrentItem.LateBoundObject);

                            // The same ProtectionStatus threshold as above is checked again after the refresh.
                            // If it still holds, finished stops the whole loop, not just this
                            // item, and skips the start and polling steps.
                            if (CurrentItem.ProtectionStatus >= 2u)
                            {
                                MessageBox.Show(owner, string.Concat(ResourceStrings.tds(114924491), CurrentItem.DeviceID, ResourceStrings.tds(114899216)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                                finished = true;
                            }
                        }

                        // Skipped when the item stays at the threshold, and skipped when resuming
                        // into states 3 or 4 so the start call is not repeated mid-poll.
                        if (!finished && num != 3 && num != 4)
                        {
                            TaskAwaiter<uint> resultAwaiter;
                            if (num == 2)
                            {
                                resultAwaiter = ResultAwaiter;
                                ResultAwaiter = default;
                                num = State = -1;
                            }
                            else
                            {
                                // A non-zero result counts as an error code and is shown to the
                                // user; 0 lets the item go on to polling.
                                resultAwaiter = CurrentItem.InvokeUintMethodAsync().GetAwaiter();
                                if (!resultAwaiter.IsCompleted)
                                {
                                    num = State = 2;
                                    ResultAwaiter = resultAwaiter;
                                    Builder.AwaitUnsafeOnCompleted(ref resultAwaiter, ref this);
                                    return;
                                }
                            }

                            uint errorCode = resultAwaiter.GetResult();

                            if (errorCode != 0u)
                            {
                                MessageBox.Show(owner, string.Concat(ResourceStrings.tds(114924074), errorCode.ToString()), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                                failed = true;
                            }
                            else
                            {
                                // A new source for each item, so a cancel on one item never
                                // carries over to the next.
                                CancelSource = new CancellationTokenSource();
                            }
                        }

                        if (!finished && !failed)
                        {
                            try
                            {
                                // (uint)(num - 3) > 1 is false only for 3 and 4, so the progress
                                // window is built and shown once per item and not again on each
                                // resume.
                                if ((uint)(num - 3) > 1u)
                                {
                                    CancelToken = CancelSource.Token;
                                    MainForm2 progress = new MainForm2();
                                    progress.SetStatus(ResourceStrings.tds(114924036));
                                    progress.SetCancelText(ResourceStrings.tds(114924098));
                                    Progress = progress;
                                }

                                try
                                {
                                    try
                                    {
                                        if ((uint)(num - 3) > 1u)
                                        {
                                            LastProgressText = null;
                                            Progress.ShowProgress(owner, CancelSource);
                                        }

                                        while (true)
                                        {
                                            TaskAwaiter pollDelayAwaiter;
                                            if (num != 4)
                                            {
                                                TaskAwaiter<(uint, uint, uint, uint, uint, uint)> statusAwaiter;
                                                if (num == 3)
                                                {
                                                    statusAwaiter = VerifyAwaiter;
                                                    VerifyAwaiter = default;
                                                    num = State = -1;
                                                }
                                                else
                                                {
                                                    // Each poll reads the status anew; the result is
                                                    // either awaited (state 3) or used at once when it
                                                    // is already complete.
                                                    statusAwaiter = CurrentItem.ReadSixValuesAsync(1u).GetAwaiter();
                                                    if (!statusAwaiter.IsCompleted)
                                                    {
                                                        num = State = 3;
                                                        VerifyAwaiter = statusAwaiter;
                                                        Builder.AwaitUnsafeOnCompleted(ref statusAwaiter, ref this);
                                                        return;
                                                    }
                                                }

                                                (uint, uint, uint, uint, uint, uint) status = statusAwaiter.GetResult();
                                                uint conversionStatus = status.Item1;
                                                uint percentage = status.Item3;

                                                bool done = false;
                                                // Only DecryptionInProgress keeps polling;
                                                // FullyDecrypted ends with an information box, and
                                                // any other status ends with an error box that names
                                                // it.
                                                switch ((BitLockerNative.ConversionStatus)conversionStatus)
                                                {
                                                    case BitLockerNative.ConversionStatus.FullyDecrypted:
                                                        // The caption is forced to 100 before the final box
                                                        // so the window does not keep the last polled
                                                        // figure.
                                                        Progress.SetCaption(string.Concat(ResourceStrings.tds(114924126), 100d.ToString(ResourceStrings.tds(114912314)), ResourceStrings.tds(114924215)));
                                                        System.Windows.Forms.MessageBox.Show(Progress, ResourceStrings.tds(114924165), ResourceStrings.tds(114895891), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                        done = true;
                                                        break;

                                                    case BitLockerNative.ConversionStatus.DecryptionInProgress:
                                                        break;

                                                    default:
                                                        System.Windows.Forms.MessageBox.Show(Progress, string.Concat(ResourceStrings.tds(114924277), ((BitLockerNative.ConversionStatus)conversionStatus).ToString()), ResourceStrings.tds(114895891), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                                        done = true;
                                                        break;
                                                }

                                                if (done)
                                                {
                                                    break;
                                                }

                                                // Item3 is divided by ten as a double and taken from
                                                // 100; for Item3 = 347 this gives 100 - 34.7 = 65.3,
                                                // which is then formatted with the resource format
                                                // string.
                                                double remaining = 100d - percentage / 10d;
                                                string text = string.Concat(ResourceStrings.tds(114924126), remaining.ToString(ResourceStrings.tds(114912314)), ResourceStrings.tds(114924215));
                                                // Comparing the formatted text, not the number,
                                                // avoids redrawing the caption when a new value
                                                // rounds to the same display.
                                                if (text != LastProgressText)
                                                {
                                                    LastProgressText = text;
                                                    Progress.SetCaption(LastProgressText);
                                                }

                                                // The pause takes the cancel token, so a cancel
                                                // during the wait faults it and GetResult below
                                                // throws into the catch that follows.
                                                pollDelayAwaiter = Task.Delay(600, CancelToken).GetAwaiter();
                                                if (!pollDelayAwaiter.IsCompleted)
                                                {
                                                    num = State = 4;
                                                    DelayAwaiter = pollDelayAwaiter;
                                                    Builder.AwaitUnsafeOnCompleted(ref pollDelayAwaiter, ref this);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                pollDelayAwaiter = DelayAwaiter;
                                                DelayAwaiter = default;
                                                num = State = -1;
                                            }

                                            pollDelayAwaiter.GetResult();
                                        }

                                        // Reached only through a break from the switch, that is a
                                        // final status, not through an exception.
                                        LastProgressText = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The same catch gets both cancellation and read failures;
                                        // only a requested cancel is kept out of the error box.
                                        if (CancelToken.IsCancellationRequested)
                                        {
                                            // On cancel the item's efo call runs in place of an
                                            // error message.
                                            CurrentItem.efo();
                                        }
                                        else
                                        {
                                            MessageBox.Show(owner, string.Concat(ResourceStrings.tds(114923836), ExceptionFormatter.Format(ex)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                    }
                                }
                                finally
                                {
                                    // While suspending at state 3 or 4, num is not negative, so
                                    // the still-needed window survives the return; it is disposed
                                    // only once the item is really left.
                                    if (num < 0 && Progress != null)
                                    {
                                        ((IDisposable)Progress).Dispose();
                                    }
                                }
                            }
                            finally
                            {
                                // Same rule as the window: the source is disposed only on a real
                                // exit, not while the routine is suspended at an await.
                                if (num < 0 && CancelSource != null)
                                {
                                    ((IDisposable)CancelSource).Dispose();
                                }
                            }

                            // Cleared so the next item starts with no leftover source, token or
                            // window.
                            CancelSource = null;
                            CancelToken = default;
                            Progress = null;
                        }
                    }
                    finally
                    {
                        // The num < 0 test keeps the item alive across suspensions in any of
                        // states 0 to 4 and disposes it only when the item is done.
                        if (num < 0 && CurrentItemResource != null)
                        {
                            ((IDisposable)CurrentItemResource).Dispose();
                        }
                    }

                    // An item still at the ProtectionStatus threshold ends the whole run; later
                    // items are not touched.
                    if (finished)
                    {
                        break;
                    }

                    if (!failed)
                    {
                        CurrentItemResource = null;
                        CurrentItem = null;
                    }

                    // The index moves on after a failed start call too, so one error code only
                    // skips that item.
                    ItemIndex++;
                }

                // Items is cleared only after a full pass; the early break leaves it set.
                if (!finished)
                {
                    Items = null;
                }
            }
            catch (Exception exception)
            {
                // -2 marks completion, and the fault is passed to the Task the builder returned.
                State = -2;
                Builder.SetException(exception);
                return;
            }

            State = -2;
            Builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    [StructLayout(LayoutKind.Auto)]
    private struct AwaitAndReportError : IAsyncStateMachine
    {
        public int State;

        public AsyncVoidMethodBuilder Builder;

        public MainWindow Owner;

        private TaskAwaiter Awaiter;

        void IAsyncStateMachine.MoveNext()
        {
            int num = State;
            MainWindow owner = Owner;
            try
            {
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // Any exception from ygd, thrown at once or when awaited, lands in the
                        // catch below and is shown to the user instead of reaching the void
                        // builder.
                        awaiter = owner.ygd().GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            num = State = 0;
                            Awaiter = awaiter;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = Awaiter;
                        Awaiter = default;
                        num = State = -1;
                    }

                    awaiter.GetResult();
                }
                catch (Exception ex)
                {
                    // The same prefix as the polling error box is put in front of the formatted
                    // exception.
                    MessageBox.Show(owner, string.Concat(ResourceStrings.tds(114923836), ExceptionFormatter.Format(ex)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception exception)
            {
                State = -2;
                Builder.SetException(exception);
                return;
            }

            State = -2;
            Builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Runs the closure's work off the UI thread and reports any failure both in the log and in a
    /// box.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct RunTaskWithErrorReport : IAsyncStateMachine
    {
        public int State;

        public AsyncVoidMethodBuilder Builder;

        public MainWindow Owner;

        private TaskAwaiter Awaiter;

        void IAsyncStateMachine.MoveNext()
        {
            int num = State;
            MainWindow owner = Owner;
            try
            {
                try
                {
                    TaskAwaiter awaiter;
                    if (num != 0)
                    {
                        // The closure's inputs are read here, before Task.Run, because the menu
                        // item's IsChecked may only be read on the window's own thread.
                        FlaggedStringClosure closure = new FlaggedStringClosure();
                        closure.isEnabled = owner.MenuItem27.IsChecked;
                        closure.text = ResourceStrings.tds(114895891);
                        // Only zle runs on the thread pool; the await resumes on the caller's
                        // context so the catch below can show a box on the window.
                        awaiter = Task.Run(new Action(closure.zle)).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            num = State = 0;
                            Awaiter = awaiter;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = Awaiter;
                        Awaiter = default;
                        num = State = -1;
                    }

                    awaiter.GetResult();
                }
                catch (Exception ex)
                {
                    // The formatted text is made once and used for both the log line and the box.
                    string text = ExceptionFormatter.Format(ex);
                    DiskMountTasks.WriteLog(text);
                    MessageBox.Show(owner, text, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception exception)
            {
                State = -2;
                Builder.SetException(exception);
                return;
            }

            State = -2;
            Builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    private sealed partial class MountContext2
    {
        public MountedDiskStateView Disk;

        public string Title;

        public Stream Stream;

        public CancellationToken CancelToken;

        /// <summary>
        /// The preview page: each volume on the disk with its size, the file system found on it
        /// and the entries of that file system's root folder.
        /// </summary>
        internal async Task<string> BuildPreviewAsync()
        {
            // The whole page is built in memory and returned as one string.
            using var writer = new StringWriter();

            // The heading text falls back to the device path when no Title is set.
            var source = new HtmlEncodedWriter(writer, Title ?? Disk.DevicePath);

            // The token only stops the work from starting if it is already cancelled; after that,
            // WriteVolumes checks it per volume and per entry, and the OperationCanceledException
            // comes back through this await.
            await Task.Run(() => WriteVolumes(source), CancelToken).ConfigureAwait(false);

            source.Close();

            return writer.ToString();
        }

        // The disk is read from the open stream, else from the device when Title is the device
        // path, else from the image file that Title names.
        private void WriteVolumes(HtmlEncodedWriter source)
        {
            // The context's Stream is taken over and disposed when the method returns, so it
            // cannot be used for a second preview.
            using var stream = Stream;
            // A device is opened only when there is no stream and Title equals the disk's device
            // path; otherwise null is declared so the using still compiles.
            using var device = stream is null && Title == Disk.DevicePath ? new Ralverio.ImageMounter.IO.Devices.DiskDevice(Title, FileAccess.Read) : null;
            using var image = stream is null && device is null ? DevioServiceFactory.GetDiscUtilsVirtualDisk(Title, FileAccess.Read) : null;

            // Either the image, or the stream, or the device's raw disk stream is handed to the
            // volume manager, in that order of preference.
            var volumes = image is not null ? new DiscUtils.VolumeManager(image) : new DiscUtils.VolumeManager(stream ?? device.GetRawDiskStream());

            // Fixed markup such as the pre tags goes straight to the destination, while volume
            // data is written through source.
            var page = source.GetDestination();
            page.WriteLine("<pre>");

            foreach (var volume in volumes.GetLogicalVolumes())
            {
                // Checked before each volume so a long listing stops between volumes once
                // cancelled.
                CancelToken.ThrowIfCancellationRequested();

                source.Write($"{volume.Identity} {volume.Length}");
                page.WriteLine();

                // Only the first file system found is used; a volume with none gets just its
                // identity and length.
                var fileSystemInfo = DiscUtils.FileSystemManager.DetectFileSystems(volume).FirstOrDefault();
                if (fileSystemInfo is null)
                {
                    continue;
                }

                using var fileSystem = fileSystemInfo.Open(volume);

                source.Write($"  {fileSystemInfo.Description}");
                page.WriteLine();

                // Only the root folder's entries are listed, with no descent into subfolders.
                foreach (var entry in fileSystem.Root.GetFileSystemInfos())
                {
                    CancelToken.ThrowIfCancellationRequested();

                    source.Write($"    {entry.Name}");
                    page.WriteLine();
                }
            }

            page.WriteLine("</pre>");
        }
    }
}
