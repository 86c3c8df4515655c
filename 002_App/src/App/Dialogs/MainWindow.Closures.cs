/*
 * Holds the resumable method and the state holders behind the main window's disk actions.
 * MountSelectedDisksStateMachine takes the encryptable volumes among the selected devices. It
 * walks them one at a time, running a drive-encryption helper where a volume's protection status
 * calls for it. It then queries each volume and reports the outcome in message boxes, resuming
 * across awaits through awaiters saved in its fields. Each sealed class carries the values that
 * one operation shares between its steps, such as the window, a progress session, a cancellation
 * token or a disk. Some of these classes also hold the step itself: taking a disk offline, setting
 * its read-only policy, serving an image to the adapter, mounting snapshot file systems, listing
 * shadow copies or editing the logon Run key. Several share a context whose Owner window parents
 * their error boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Native;
using LorreVan.Utils.ViewClass;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{
    private partial struct MountSelectedDisksStateMachine : IAsyncStateMachine
    {
        /// <summary>
        /// Written before each suspend and set back to -1 on each resume, so the finally block can
        /// tell a suspend (0 to 2) from leaving a volume for good.
        /// </summary>
        public int State;

        /// <summary>
        /// Drives resumption: AwaitUnsafeOnCompleted schedules MoveNext for a pending task, and
        /// SetResult or SetException ends the method.
        /// </summary>
        public AsyncVoidMethodBuilder Builder;

        /// <summary>
        /// Window that supplies the selected devices, parents every message box and receives the
        /// list refresh.
        /// </summary>
        public MainWindow Owner;

        /// <summary>
        /// Volumes taken once on the first run; kept as an array so diskIndex stays valid across
        /// resumes.
        /// </summary>
        private ManagementObjectComponent[] disks;

        /// <summary>
        /// Index of the volume being handled; it advances only after that volume's finally block
        /// has run.
        /// </summary>
        private int diskIndex;

        /// <summary>
        /// Volume being handled; null between volumes.
        /// </summary>
        private ManagementObjectComponent current;

        /// <summary>
        /// Same object as current, kept for the finally block that disposes it once its volume is
        /// done.
        /// </summary>
        private ManagementObjectComponent currentDisposable;

        /// <summary>
        /// Pending status query, saved while State is 2.
        /// </summary>
        private TaskAwaiter<uint> sizeAwaiter;

        /// <summary>
        /// Pending 800 ms pause, saved while State is 1.
        /// </summary>
        private TaskAwaiter awaiter;

        /// <summary>
        /// Pending helper run, saved while State is 0.
        /// </summary>
        private TaskAwaiter<int> countAwaiter;

        /// <summary>
        /// Resumable body of the BitLocker action on the selected disks. State -1 means running or
        /// not yet started, 0 waits on the drive-encryption helper, 1 on the pause, 2 on the status
        /// query, and -2 means finished. When an await is not yet complete, its awaiter is saved in
        /// a field, the state is stored and the method returns. The builder then calls MoveNext
        /// again once it completes.
        /// </summary>
        void IAsyncStateMachine.MoveNext()
        {
            // The local state is tested throughout; State is written alongside it before every
            // suspend and on every resume.
            int state = State;
            MainWindow window = Owner;
            try
            {
                try
                {
                    bool stopped = false;

                    // Only a fresh start takes this branch: -1 cast to uint is 4294967295, above
                    // 2, while resumes at 0, 1 or 2 skip it and keep the saved array and index.
                    if ((uint)state > 2u)
                    {
                        IEnumerable<ManagementObjectComponent> components = GetEncryptableVolumes(window.EnumerateSelectedDevices());

                        disks = components.ToArray();
                        diskIndex = 0;
                    }

                    // A resume enters the body whatever the index, since it must finish the volume
                    // it stopped on. A fresh pass continues while volumes remain, so an empty
                    // array runs no iteration and ends at once with SetResult.
                    while ((uint)state <= 2u || diskIndex < disks.Length)
                    {
                        // The next volume is loaded only on a fresh pass; on resume, current is
                        // still the volume that was awaited.
                        if ((uint)state > 2u)
                        {
                            current = disks[diskIndex];
                            currentDisposable = current;
                        }

                        try
                        {
                            TaskAwaiter<uint> queryAwaiter;

                            // Resuming after the status query: the saved awaiter is taken, the
                            // field cleared and the machine marked running again.
                            if (state == 2)
                            {
                                queryAwaiter = sizeAwaiter;
                                sizeAwaiter = default;
                                state = State = -1;
                            }
                            else
                            {
                                // The helper and the status recheck run only when current.ProtectionStatus is
                                // 2 or more, or when resuming inside that branch. Otherwise the
                                // query runs directly.
                                if (state == 0 || state == 1 || current.ProtectionStatus >= 2u)
                                {
                                    TaskAwaiter delayAwaiter;

                                    // Resuming after the pause: the same hand-over for the delay
                                    // awaiter.
                                    if (state == 1)
                                    {
                                        delayAwaiter = awaiter;
                                        awaiter = default;
                                        state = State = -1;
                                    }
                                    else
                                    {
                                        TaskAwaiter<int> runAwaiter;

                                        // Resuming after the helper run.
                                        if (state == 0)
                                        {
                                            runAwaiter = countAwaiter;
                                            countAwaiter = default;
                                            state = State = -1;
                                        }
                                        else
                                        {
                                            // First visit for this volume: the helper starts, and
                                            // if it has already finished the code carries on
                                            // without suspending.
                                            runAwaiter = FveNative.RunFveToolAsync(current).GetAwaiter();
                                            if (!runAwaiter.IsCompleted)
                                            {
                                                // State and awaiter are saved before scheduling,
                                                // because the continuation may call MoveNext again
                                                // at once.
                                                state = State = 0;
                                                countAwaiter = runAwaiter;
                                                // Passing this by ref lets the builder keep the
                                                // machine and call MoveNext when the task completes.
                                                // Returning leaves the finally block with state 0,
                                                // so the volume is not disposed.
                                                Builder.AwaitUnsafeOnCompleted(ref runAwaiter, ref this);
                                                return;
                                            }
                                        }

                                        // The helper's int result is discarded; GetResult only
                                        // raises its failure, which ends the whole batch through
                                        // the outer handler after the finally disposes the volume.
                                        runAwaiter.GetResult();

                                        // After the helper, an 800 ms pause comes before the
                                        // status is reloaded and tested again; a delay that has
                                        // already completed does not suspend.
                                        delayAwaiter = Task.Delay(800).GetAwaiter();
                                        if (!delayAwaiter.IsCompleted)
                                        {
                                            state = State = 1;
                                            awaiter = delayAwaiter;
                                            Builder.AwaitUnsafeOnCompleted(ref delayAwaiter, ref this);
                                            return;
                                        }
                                    }

                                    delayAwaiter.GetResult();

                                    // The object is read again before ProtectionStatus is tested a second time.
                                    Validator.Reload(current.LateBoundObject);

                                    // If the value is still 2 or more after the helper, the drive
                                    // is reported by current.DeviceID, the whole batch stops and the
                                    // remaining disks are skipped. The finally block still
                                    // disposes this disk.
                                    if (current.ProtectionStatus >= 2u)
                                    {
                                        // The message is the volume's DeviceID between two
                                        // resource texts, shown as an error.
                                        MessageBox.Show(window, string.Concat(ResourceStrings.tds(114924491), current.DeviceID, ResourceStrings.tds(114899216)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
                                        stopped = true;
                                        break;
                                    }
                                }

                                // Reached directly for a volume below 2, or after the helper once
                                // the status has dropped; its uint result is the outcome code.
                                queryAwaiter = current.InvokeStatusAsync().GetAwaiter();
                                if (!queryAwaiter.IsCompleted)
                                {
                                    // State 2 routes the resume to the branch at the top of the
                                    // try, which takes this saved awaiter.
                                    state = State = 2;
                                    sizeAwaiter = queryAwaiter;
                                    Builder.AwaitUnsafeOnCompleted(ref queryAwaiter, ref this);
                                    return;
                                }
                            }

                            // The uint code is read as a BitLockerResult; 0 counts as success and
                            // any other value as a failure.
                            BitLockerNative.BitLockerResult result = (BitLockerNative.BitLockerResult)queryAwaiter.GetResult();

                            if ((uint)result == 0u)
                            {
                                // SignalListRefresh runs only after success, before the message box.
                                window.SignalListRefresh();
                                MessageBox.Show(window, ResourceStrings.tds(114919421), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                // The interpolation prints the enum's member name, or the bare
                                // number when the code has no named member, after the resource
                                // text.
                                MessageBox.Show(window, $"{ResourceStrings.tds(114919087)}{result}", ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        finally
                        {
                            // Runs on every exit from the try, including a suspend. The state test
                            // skips disposal while an await is pending (0 to 2), so the volume
                            // survives until its resume. It is disposed on success, failure,
                            // exception or the stop.
                            if (state < 0 && currentDisposable != null)
                            {
                                ((IDisposable)currentDisposable).Dispose();
                            }
                        }

                        // The finished volume is released before the index moves on, so no field
                        // keeps a disposed object.
                        currentDisposable = null;
                        current = null;
                        diskIndex++;
                    }

                    // The array is released only when every volume has been handled; after a stop
                    // it stays in place.
                    if (!stopped)
                    {
                        disks = null;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(window, string.Concat(ResourceStrings.tds(114919057), ExceptionFormatter.Format(ex)), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception exception)
            {
                State = -2;
                Builder.SetException(exception);
                return;
            }

            // Normal completion: the state is marked finished before the builder is told the
            // method has ended.
            State = -2;
            Builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            // Hands the boxed machine to the builder.
            Builder.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Shares one uint array between the steps that use it.
    /// </summary>
    private sealed class SectorBuffers
    {
        public uint[] values;
    }

    /// <summary>
    /// Carries one disk view and the batch context for a single disk of a virtual-machine attach.
    /// </summary>
    private sealed class BatchItemState
    {
        public Ralverio.ImageMounter.Views.DiskStateView diskItem;

        public BatchContext volumeClosure;

        // Takes the disk offline so that the virtual machine can have it.
        internal (string, bool) yib()
        {
            // Read-write access is needed to change the policy; the device is closed when the
            // method returns.
            using var device = new Ralverio.ImageMounter.IO.Devices.DiskDevice(diskItem.DevicePath, FileAccess.ReadWrite);
            device.DiskPolicyOffline = true;
            // The flag is the value read back after the change, not the one requested.
            return (diskItem.DevicePath, device.DiskPolicyOffline == true);
        }
    }

    /// <summary>
    /// Values that one image mount shares between its steps: source item and options, progress
    /// session, token, drive letter, target host, owning window, log and refresh callbacks.
    /// </summary>
    private sealed class MountClosure
    {
        public VSCMountItem mountItem;

        public DiskSourceOptions options;

        public MainForm2 session;

        public string imagePath;

        public CancellationToken cancellationToken;

        public string driveLetter;

        public VirtualDiskHost volume;

        public MainWindow window;

        public Action<string> logAction;

        public EventHandler refreshHandler;
    }

    /// <summary>
    /// Values for creating a disk with a file system: the disk, its device path, file-system name,
    /// read-only and removable choices and file-system parameters.
    /// </summary>
    private sealed class VirtualDiskOptions
    {
        public DiscUtils.VirtualDisk virtualDisk;

        public string devicePath;

        public string fileSystemName;

        public bool isReadOnly;

        public bool isRemovable;

        public DiscUtils.FileSystemParameters fileSystemParameters;
    }

    /// <summary>
    /// Joins a path to the dialog options of the enclosing operation.
    /// </summary>
    private sealed class SaveClosure
    {
        public string path;

        public DialogOptions pathClosure;
    }

    /// <summary>
    /// Holds one Guid for sharing between steps.
    /// </summary>
    private sealed class GuidHolder
    {
        public Guid id;
    }

    /// <summary>
    /// An index and the enclosing offline state for one disk's step.
    /// </summary>
    private sealed class DiskNameState
    {
        public int index;

        public DiskOfflineState resultClosure;
    }

    /// <summary>
    /// Ties one mount item and its cluster bitmap to the array loop that produced them.
    /// </summary>
    private sealed class MountItemClosure
    {
        public VSCMountItem mountItem;

        public ClusterBitmap diskInfo;

        public DiskArrayClosure sessionClosure;
    }

    /// <summary>
    /// A token plus the connection's values, filled in once the stream is open.
    /// </summary>
    private sealed class CancelClosure
    {
        public CancellationToken cancellationToken;

        public DevioMountClosure waitClosure;

        // The final check after connecting: what the remote image holds and allows.
        internal void yli()
        {
            var stream = waitClosure.tcpStream;
            // Alignment is at least 512: a reported 0 or 256 gives 512, while 4096 stays 4096.
            // Writability follows the stream's CanWrite and the size follows its Length.
            waitClosure.diskOptions = DiskInfo.FromStream(stream, stream.CanWrite, stream.Length, (uint)Math.Max(stream.RequiredAlignment, 512));
        }
    }

    /// <summary>
    /// Disk list, selection, a loader returning a disk's paths and two flags, and a completion
    /// callback.
    /// </summary>
    private sealed class PhysicalDiskClosure
    {
        public SortableBindingList<PhysicalDiskItem> disks;

        public PhysicalDiskItem selectedDisk;

        public Func<Task<(string[], bool, bool)>> loadPathsFunc;

        public Action onDone;
    }

    /// <summary>
    /// Per-batch values shared by the steps that attach disks to a machine.
    /// </summary>
    private sealed class BatchContext
    {
        public MainForm2 session;

        public CancellationToken cancellationToken;

        public VMItem vmItem;

        public Func<KeyValuePair<Guid, Session2>, bool> entryFilter;

        // A job's state, shown while the disks are attached.
        internal void ymn(WmiObject3 job)
        {
            // BeginInvoke does not wait. job.State is read when the queued delegate runs, so the
            // text shows the state at that moment, named through JobState.
            session.BeginInvoke(() => session.SetMessage(((JobState)job.State).ToString()));
        }

        // The session of the chosen virtual machine.
        internal bool ymn(KeyValuePair<Guid, Session2> entry)
        {
            // Serves as a filter over sessions keyed by machine id.
            return entry.Key == vmItem.GetId();
        }
    }

    private sealed class DiskImageInfo
    {
        public string devicePath;

        public string fileSystem;

        public long length;

        public DiscUtils.Geometry geometry;

        // A new dynamic virtual disk of the format that the extension names.
        internal DiscUtils.VirtualDisk ynh()
        {
            // A null from CreateDisk becomes NotSupportedException carrying devicePath; null is
            // passed for the extra parameters.
            return DiscUtils.VirtualDisk.CreateDisk(devicePath, "dynamic", fileSystem, length, geometry, null)
                ?? throw new NotSupportedException(devicePath);
        }

        // A new raw image of the disk's length.
        internal DiscUtils.VirtualDisk akeg()
        {
            // FileMode.Create replaces any existing file at fileSystem. Ownership.Dispose hands
            // the stream to the disk, so disposing the disk closes the file.
            return DiscUtils.Raw.Disk.Initialize(new FileStream(fileSystem, FileMode.Create, FileAccess.ReadWrite, FileShare.None), DiscUtils.Streams.Ownership.Dispose, length, geometry);
        }
    }

    private sealed class StreamClosure
    {
        public Stream stream;

        public FileStream fileStream;

        public CancellationToken cancellationToken;
    }

    private sealed class UintBufferHolder
    {
        public uint[] values;
    }

    private sealed class StringHolder
    {
        public string value;
    }

    private sealed class DiskOfflineState
    {
        public int index;

        public WmiInstance2 diskInfo;

        public MountContext errorClosure;
    }

    private sealed class PathClosure
    {
        public ClusterBitmap diskInfo;

        public PathMountClosure pathInfo;
    }

    /// <summary>
    /// Settings from the connect dialog, plus the open stream and the disk facts read from it.
    /// </summary>
    private sealed class DevioMountClosure
    {
        public DevioTcpStream tcpStream;

        public DiskInfo diskOptions;

        public string imagePath;

        public string objectName;

        public DevioServiceFactory.VirtualDiskAccess diskAccess;

        public string driveLetter;

        public bool isReadOnly;

        public bool isRemovable;

        public uint sectorSize;

        public bool useCache;

        public bool isVerified;

        // Serves the connected image to the adapter as a disk, as the file mounts do. An overlay
        // takes the writes of an image that is itself opened read-only. Where the dialog asked to
        // remember the mount or mount it at start-up, it joins the saved mounts.
        internal IEnumerable<VirtualDiskHost> yqn(MainForm2 progress, CancellationToken cancellationToken, Action<string> report)
        {
            // As an iterator, nothing here runs until the result is enumerated; the path is
            // reported and cancellation checked before any service exists.
            report(imagePath);
            cancellationToken.ThrowIfCancellationRequested();

            // Overlay mounts open the source read-only and add the ReadOnly and WriteOverlay
            // flags; ReadOnly or ReadWrite access passes through unchanged with no flags.
            var access = diskAccess == DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay ? DevioServiceFactory.VirtualDiskAccess.ReadOnly : diskAccess;
            var flags = diskAccess == DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay ? DeviceFlags.ReadOnly | DeviceFlags.WriteOverlay : DeviceFlags.None;

            // The sector size is set on both the provider and the service.
            var service = new DevioProviderService(imagePath, new DevioProviderFromStream(tcpStream, true) { SectorSize = sectorSize }, access)
            {
                SectorSize = sectorSize,
                WriteOverlayImageName = driveLetter,
                AdditionalFlags = flags
            };

            try
            {
                // If the adapter refuses the device, the service is disposed and the exception
                // rethrown, so no orphaned service is left.
                DiskMountTasks.GetAdapter().CreateDevice(service);
            }
            catch
            {
                service.Dispose();
                throw;
            }

            if (isReadOnly || isRemovable)
            {
                // Skipped when Values is null; the saved entry records the mapped access and
                // flags.
                RegistryValueLoader.Values?.Add(new MountOptions(DevioServiceFactory.ProviderType.None, flags, imagePath, driveLetter, sectorSize, access, diskOptions.IsPhysicalDisk(), false));
            }

            // One host describes the mounted disk: the dialog's access, the flags, the
            // physical-disk test, the details and the service that serves it.
            var host = new VirtualDiskHost();
            host.SetDisplayName(imagePath);
            host.SetImagePath(imagePath);
            host.SetIsMounted(true);
            host.SetAccess(diskAccess);
            host.SetIsPhysicalDisk(diskOptions.IsPhysicalDisk());
            host.SetDeviceFlags(flags);
            host.SetService(service);
            host.SetDetails(diskOptions.GetDetails());
            yield return host;
        }
    }

    private sealed class DiskSelection
    {
        public MountedDiskStateView disk;

        public Func<Task<(string, bool)>> firstTaskFunc;

        public Func<Task<(string, bool)>> secondTaskFunc;
    }

    /// <summary>
    /// A snapshot mount request: the item, target host, path and window.
    /// </summary>
    private sealed class MountRequest
    {
        public bool isMounted;

        public VSCMountItem mountItem;

        public VirtualDiskHost volume;

        public string path;

        public MainWindow window;

        // Mounts the snapshot's file systems read-only under the snapshot's host.
        internal void yum()
        {
            var virtualDisk = OpenSnapshot(mountItem);
            // Dispatcher.Invoke starts the mount on the window's thread and returns its task;
            // GetResult then blocks this thread until the mount ends and rethrows any failure
            // unwrapped.
            window.Dispatcher.Invoke(() => window.MountFileSystemAsync(virtualDisk, mountItem.SnapshotDeviceObject, true, path, volume, false, null)).GetAwaiter().GetResult();
        }
    }

    private sealed class DiskHolder
    {
        public VirtualDiskHost volume;
    }

    private sealed class VmClosure
    {
        public ClusterBitmap diskInfo;

        public DiskArrayClosure sessionClosure;
    }

    private sealed class ImageHolder
    {
        public AboutWindow2 image;
    }

    private sealed class PhysicalDiskClosure2
    {
        public SortableBindingList<PhysicalDiskItem> disks;

        public PhysicalDiskItem selectedDisk;
    }

    private sealed class HandleEntryClosure
    {
        public SystemHandleTableEntryInformation? handleEntry;

        // Logs the process whose handle holds up the name query.
        internal void HandleStuckEntry()
        {
            // Value throws if no entry was set, and GetProcessById throws if that process has
            // exited. The process object is disposed after the line is written, with the handle
            // shown in hex.
            var entry = handleEntry.Value;
            using var process = Process.GetProcessById((int)entry.UniqueProcessId);
            Trace.WriteLine($"{process.ProcessName} ({entry.UniqueProcessId}): {entry.HandleValue:X}");
        }
    }

    private sealed class PathResultClosure
    {
        public string path;

        public DiskHolder2 resultClosure;
    }

    private sealed class DiskArrayHolder
    {
        public ManagementObjectComponent[] disks;

        // One line a volume.
        internal string BuildPathText()
        {
            // An empty array gives an empty string.
            return string.Join(Environment.NewLine, disks.Select(disk => disk.DeviceID));
        }
    }

    private sealed class DiskSelectionClosure
    {
        public SortableBindingList<PhysicalDiskItem> disks;

        public DiskTaskClosure pathClosure;
    }

    private sealed class AccessClosure
    {
        public FileAccess fileAccess;

        public MountRequest2 serviceClosure;

        // Opens the image as a disk for a file-system mount, with the access the dialog chose.
        internal DiscUtils.VirtualDisk OpenVirtualDisk() => DiskInfo.OpenVirtualDisk(serviceClosure.imagePath, serviceClosure.providerType, fileAccess);
    }

    /// <summary>
    /// An exception and the context whose Owner window parents its error box.
    /// </summary>
    private sealed class ErrorClosure
    {
        public Exception exception;

        public MountContext errorClosure;

        // The external tool failed to start.
        internal MessageBoxResult ShowError() => MessageBox.Show(errorClosure.Owner, ExceptionFormatter.Format(exception), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private sealed class ServiceClosure
    {
        public IVirtualDiskService virtualDiskService;

        public MountSessionClosure serviceInfo;
    }

    /// <summary>
    /// A path shown as the error text on the context's owner, with the shared caption.
    /// </summary>
    private sealed class MountFailureContext
    {
        public string path;

        public MountContext errorClosure;

        internal MessageBoxResult zev() => MessageBox.Show(errorClosure.Owner, path, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private sealed class UintArrayHolder
    {
        public uint[] values;
    }

    private sealed class CancelableTaskClosure
    {
        public CancellationTokenSource cancellationSource;

        public ImmutableArray<DiscUtils.Core.WindowsSecurity.SecurityIdentifier> securityIds;

        public CancellationToken cancellationToken;

        public MountTasks taskClosure;
    }

    /// <summary>
    /// Fourteen flags shared between one operation's steps.
    /// </summary>
    private sealed class OptionFlags
    {
        public bool flag1;

        public bool flag2;

        public bool flag3;

        public bool flag4;

        public bool flag5;

        public bool flag6;

        public bool flag7;

        public bool flag8;

        public bool flag9;

        public bool flag10;

        public bool flag11;

        public bool flag12;

        public bool flag13;

        public bool flag14;
    }

    private sealed class FlaggedStringClosure
    {
        public bool isEnabled;

        public string text;

        // The program starts at logon, under the name text, while the item is checked.
        internal void zle()
        {
            // CreateSubKey opens the per-user Run key, creating it if it is absent.
            using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            if (isEnabled)
            {
                // The path is quoted so that a path containing spaces stays one command.
                key.SetValue(text, $"\"{Environment.ProcessPath}\"");
            }
            else
            {
                // Passing false means no exception when the value is already absent.
                key.DeleteValue(text, false);
            }
        }
    }

    private sealed class ConfirmOptions
    {
        public PhysicalDiskItem disk;

        public MainWindow window;

        public Func<MessageBoxResult> showResultFunc;
    }

    /// <summary>
    /// The window, a host-producing function, progress, session and cancellation source for one
    /// background mount.
    /// </summary>
    private sealed class MountWorkClosure
    {
        public MainWindow window;

        public Func<MainForm2, CancellationToken, Action<string>, IEnumerable<VirtualDiskHost>> enumerateFunc;

        public IDisposableChildren progressClosure;

        public MainForm2 session;

        public CancellationTokenSource cancellationSource;

        // The program is shutting down: the work stops.
        internal void znu(object sender, EventArgs e)
        {
            // Cancelling the source signals every token taken from it.
            cancellationSource.Cancel();
        }
    }

    private sealed class ExceptionClosure
    {
        public Exception exception;

        public MountContext errorClosure;

        // The program run for the machine failed.
        internal MessageBoxResult ShowError() => MessageBox.Show(errorClosure.Owner, ExceptionFormatter.Format(exception), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private sealed class PathMountClosure
    {
        public string path;

        public ServiceClosure serviceClosure;

        public Func<ClusterBitmap, VSCMountItem> mapFunc;

        // The volume is read through the disk's service where it has one.
        private Stream OpenVolume() => serviceClosure.virtualDiskService?.OpenVolumeStream(path.TrimEnd('\\'), FileAccess.Read)
            ?? new Ralverio.ImageMounter.IO.Devices.DiskDevice(path.TrimEnd('\\'), FileAccess.Read).GetRawDiskStream();

        // The snapshots in the volume's shadow-copy stores, oldest first.
        internal VSCMountItem[] ListShadowCopies()
        {
            // A trailing backslash is stripped from path before opening, so X:\ opens as X:. This
            // stream is disposed on return, so ToArray must materialise the list first; each item
            // gets OpenVolume to reopen the volume later.
            using var volume = OpenVolume();
            // mapFunc is created on the first call and reused afterwards.
            return ClusterBitmap.Open(volume, SharedResources.EnumerateFileEntries(volume).ToArray())
                .Select(mapFunc ??= layer => layer.ToMountItem(path, OpenVolume))
                .ToArray();
        }
    }

    private sealed class PathErrorClosure2
    {
        public string path;

        public MountContext errorClosure;

        internal MessageBoxResult zoj() => MessageBox.Show(errorClosure.Owner, path, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private sealed class DiskTaskClosure
    {
        public MountedDiskStateView disk;

        public Func<Task<(string, bool)>> firstTaskFunc;

        public Func<Task<(string, bool)>> secondTaskFunc;

        public Func<PhysicalDiskItem, bool> diskFilter;
    }

    private sealed class ChildMountState
    {
        public string path;

        public MountContext errorClosure;
    }

    private sealed class MountTasks
    {
        public Task task;

        public MountOperations resultClosure;

        // The drive letters, whether a volume is writable, the kernels the systems start from,
        // and a shadow copy that the volumes already have.
        internal void ProcessVolumes()
        {
            var options = resultClosure.Options;
            // Only drive-letter roots count: D:\ has length 3 and a colon at index 1, while
            // D:\Data\ or a volume GUID path do not.
            options.DriveLetters.AddRange(options.MountPoints.Where(mountPoint => mountPoint.Length == 3 && mountPoint[1] == ':'));
            // True when at least one volume is not read-only; an empty Volumes list gives false,
            // since TrueForAll is true for no items.
            options.HasWritableVolumes = !options.Volumes.TrueForAll(global::MountOperations.IsReadOnlyPath);
            // Item1 of each operating-system entry is taken as its boot file.
            options.BootFiles.AddRange(options.OperatingSystems.Select(system => system.Item1));

            // Every Win32_ShadowCopy instance is queried, and the collection is disposed on
            // return.
            using var shadowCopies = WmiHelpers.GetInstances(null, @"root\cimv2", "Win32_ShadowCopy", null);
            // The ID of the first shadow copy whose VolumeName matches a volume, ignoring case;
            // null when none matches.
            options.ExistingSnapshot = shadowCopies.Cast<ManagementObject>()
                .Where(shadowCopy => options.Volumes.Contains((string)shadowCopy["VolumeName"], StringComparer.OrdinalIgnoreCase))
                .Select(shadowCopy => (string)shadowCopy["ID"])
                .FirstOrDefault();
        }
    }

    private sealed class DiskHolder2
    {
        public MountedDiskStateView disk;
    }

    private sealed class StringHolder2
    {
        public string Value;

        // A boot entry matches when its path without server and namespace is the held name.
        internal bool Matches(string name) => string.Equals(WmiDiskHelper.GetShortName(name), Value, StringComparison.OrdinalIgnoreCase);
    }

    private sealed class StringListHolder
    {
        public List<string> values;
    }

    private sealed class MountRequest2
    {
        public string imagePath;

        public DevioServiceFactory.ProviderType providerType;

        public DevioServiceBase serviceBase;

        /// <summary>
        /// Reads the disk facts from the image file with the chosen provider.
        /// </summary>
        internal DiskInfo LoadDiskInfo() => DiskInfo.FromImage(imagePath, providerType);

        // The temporary overlay is deleted while the service holds it open, so it goes when the
        // service closes it.
        internal void DeleteWriteOverlayImage() => File.Delete(serviceBase.WriteOverlayImageName);
    }

    private sealed class ServiceLabels
    {
        public DiskIdentity first;

        public DiskIdentity second;

        /// <summary>
        /// Tests with DiskIdentity's == against the stored first or second label.
        /// </summary>
        internal bool IsFirst(DiskIdentity identity) => identity == first;

        internal bool IsSecond(DiskIdentity identity) => identity == second;
    }

    private sealed class MountAllClosure
    {
        public DiskSourceOptions disk;

        public MainForm2 session;

        public string imagePath;

        public CancellationToken cancellationToken;

        public VirtualDiskHost volume;

        public MainWindow window;

        public string driveLetter;

        public List<string> paths;

        public Action<string> logAction;

        public EventHandler refreshHandler;

        // Opens the snapshot read-only and mounts its file systems under the snapshot's entry;
        // their mount points go to paths.
        internal void MountAll()
        {
            // The cast throws InvalidCastException if the file is not a VirtualDiskFileInfo; the
            // disk is opened read-only.
            var virtualDisk = ((VirtualDiskFileInfo)disk.VirtualDiskFile).OpenVirtualDisk(FileAccess.Read);
            // The mount starts on the window's thread, and the file's full name serves as both the
            // device name and the mount path.
            var mountTask = window.Dispatcher.Invoke(() => window.MountFileSystemAsync(virtualDisk, disk.VirtualDiskFile.FullName, true, disk.VirtualDiskFile.FullName, volume, false, disk.FileSystemParameters));

            // Blocks until the mount ends; paths must already exist.
            paths.AddRange(mountTask.GetAwaiter().GetResult());
        }
    }

    private sealed class DiskHolder3
    {
        public DiskSourceOptions disk;

        // Serves the image to the adapter with the chosen access: one host for its disk.
        internal IEnumerable<VirtualDiskHost> CreateHosts(MainForm2 progress, CancellationToken cancellationToken, Action<string> report)
        {
            // Runs only on enumeration; the full file name is reported before the service is
            // created.
            var path = disk.VirtualDiskFile.FullName;
            report(path);

            // Fixed choices: provider None, no extra flags and 512-byte sectors. The call blocks
            // until the service exists and rethrows its failure.
            var service = DiskImageTasks.CreateDiskCoreAsync(DiskMountTasks.GetAdapter(), path, disk.Access, DevioServiceFactory.ProviderType.None, false, Ralverio.ImageMounter.DeviceFlags.None, 512, null, false, false, false, false, report).GetAwaiter().GetResult();

            // Unlike the network mount's host, this one gets no physical-disk flag or details.
            var host = new VirtualDiskHost();
            host.SetDisplayName(path);
            host.SetImagePath(path);
            host.SetIsMounted(true);
            host.SetAccess(disk.Access);
            host.SetService(service);
            yield return host;
        }
    }

    /// <summary>
    /// Dialog choices for one mount: disks, image path, read-only choice, disk facts, access and
    /// three flags.
    /// </summary>
    private sealed class DialogOptions
    {
        public SortableBindingList<PhysicalDiskItem> disks;

        public string imagePath;

        public bool isReadOnly;

        public DiskInfo diskOptions;

        public DevioServiceFactory.VirtualDiskAccess diskAccess;

        public bool flagA;

        public bool flagB;

        public bool flagC;

        public ConfirmOptions dialogClosure;
    }

    private sealed class PathsClosure
    {
        public IEnumerable<string> paths;

        public ChildMountState errorClosure;
    }

    /// <summary>
    /// The bitmaps being walked and the loop's current index.
    /// </summary>
    private sealed class DiskArrayClosure
    {
        public ClusterBitmap[] disks;

        public int index;

        public PathMountClosure pathClosure;
    }

    private sealed class FileDeleteFailureContext
    {
        public string path;

        public MountContext errorClosure;

        internal MessageBoxResult zxz() => MessageBox.Show(errorClosure.Owner, path, ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private sealed class ReadOnlyRequest
    {
        public MountedDiskStateView disk;

        public ControlState flagClosure;

        // Sets the disk's read-only policy as chosen.
        internal (string, bool) yhj()
        {
            // Read-write access is needed to set the policy.
            using var device = new Ralverio.ImageMounter.IO.Devices.DiskDevice(disk.DevicePath, FileAccess.ReadWrite);
            // The policy follows the view's ForceReadOnly.
            device.DiskPolicyReadOnly = disk.ForceReadOnly;
            // No path is returned; the flag is whether the disk reports itself writable after the
            // change.
            return (null, device.IsDiskWritable);
        }
    }

    private sealed class ControlState
    {
        public bool isEnabled;
    }

    private sealed class VmEntryClosure
    {
        public MountedDiskStateView disk;

        public MainWindow window;

        public Func<VSCMountItem, bool> mountItemFilter;
    }

    /// <summary>
    /// Static delegate slots shared by every window instance.
    /// </summary>
    private static class DelegateCache
    {
        public static Func<string, IEnumerable<string>> splitPathsFunc;

        public static Func<VSCMountItem, VirtualDiskHost, string, bool, MainForm2, CancellationToken, Task<string>> mountVscItemFunc;

        public static Func<CancellationToken, Task<string>> getTokenFunc;

        public static Func<string, ManagementObjectComponent> stringToGuFunc;

        public static Func<string, ManagementObjectComponent> stringToGuFunc2;

        public static Predicate<string> stringPredicate;

        public static Func<string, bool> stringFilter;

        public static Func<ManagementScope, string, Func<WmiObject3, CancellationToken, Task>, CancellationToken, Task<uint>> queryScopeFunc;

        public static Func<ManagementScope, string, Func<WmiObject3, CancellationToken, Task>, CancellationToken, Task<uint>> queryScopeFunc2;

        public static Func<Version> versionFunc;

        public static Action completedAction;

        public static Func<string, bool> stringFilter2;

        public static Func<MainForm2, CancellationToken, Action<string>, IEnumerable<VirtualDiskHost>> zif;
    }

    /// <summary>
    /// Three flags, the snapshot list, the cancellation source and the machine entry for one
    /// session.
    /// </summary>
    private sealed class MountSessionClosure
    {
        public bool flagA;

        public bool flagB;

        public bool flagC;

        public SortableBindingList<VSCMountItem> disks;

        public CancellationTokenSource cancellationSource;

        public VmEntryClosure vmEntryClosure;
    }

    private sealed class DiskHolder4
    {
        public MountedDiskStateView disk;

        /// <summary>
        /// Refreshes the volume information for the disk's device path and returns the task without
        /// awaiting it.
        /// </summary>
        internal Task<(string[], bool, bool)> zsw() => DiskMountTasks.RefreshDiskDeviceVolumeInfoAsync(disk.DevicePath);
    }
}
