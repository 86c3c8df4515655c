/*
 * Builds a virtual machine configuration for a mounted disk and returns it, or returns null when
 * the user declines or cancels at one of the checkpoints. One MountOperations session carries the
 * disk, the owner window, the cancellation token and the ConfigurationBuilder in Options, which
 * each step fills in turn. Host and disk checks throw before any work starts; the later steps run
 * off the UI thread through Task.Run on session methods, while prompts stay on the UI thread
 * behind a progress window. PredicateCache supplies the filters and projections used on handle
 * entries and the virtual switch list.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {
        /// <summary>
        /// Throws for an unsupported disk, host or service; returns null when the user declines,
        /// and otherwise returns session.Options with volumes, mount points, operating systems, the
        /// differencing-disk choice and the ordered switch list filled in.
        /// </summary>
        private async Task<ConfigurationBuilder> PrepareVirtualMachineAsync(MountedDiskStateView item)
        {
            var session = new MountOperations();
            session.Owner = this;
            session.Disk = item;

            if (session.Disk.DeviceName == null || session.Disk.DevicePath == null)
            {
                throw new NotSupportedException(ResourceStrings.Get(114923546));
            }

            // Warns only when the write overlay file property equals one resource string and fewer
            // than 16,777,216 bytes (16 MiB) are available; No is the default button, and any
            // answer but Yes stops without throwing.
            if (session.Disk.DeviceProperties?.WriteOverlayImageFile == ResourceStrings.Get(114923664)
                && CimSessionHolder.GetAvailableBytes() < 16777216ul
                && MessageBox.Show(this, ResourceStrings.Get(114923747), ResourceStrings.Get(114925072), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return null;
            }

            // Nested virtualization starts from the host CPU capability, and it is later one of
            // the conditions that allow a differencing disk.
            session.Options = new ConfigurationBuilder(session.Disk)
            {
                NestedVirtualization = NativeStruct.HostCpuSupportsNestedVirtualization
            };

            // Throws when no hypervisor is present and it either cannot be enabled or the user
            // does not answer Yes; when a hypervisor id is known and differs from one resource
            // string, that id is put into the message.
            if (!Importer.IsHypervisorPresent()
                && (!DiskMountTasks.CanEnableHypervisor()
                    || MessageBox.Show(this, ResourceStrings.Get(114925157), ResourceStrings.Get(114925249), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes))
            {
                if (NativeStruct.HypervisorId != null && NativeStruct.HypervisorId != ResourceStrings.Get(114924843))
                {
                    throw new PlatformNotSupportedException(ResourceStrings.Get(114924862) + NativeStruct.HypervisorId + ResourceStrings.Get(114924817));
                }

                throw new PlatformNotSupportedException(ResourceStrings.Get(114924622));
            }

            // Only a non-removable disk whose device name starts with the prefix is accepted;
            // anything else gets the same NotSupportedException as a disk with no name or path.
            if (!session.Disk.Removable && session.Disk.DeviceName.StartsWith(ResourceStrings.Get(114932935), StringComparison.Ordinal))
            {
                session.Options.DevicePrefix = ResourceStrings.Get(114932935);
            }
            else
            {
                throw new NotSupportedException(ResourceStrings.Get(114923546));
            }

            // The device number is the rest of the name after the prefix, parsed with invariant
            // culture: a name made of the prefix followed by "3" gives 3, and a non-numeric rest
            // makes int.Parse throw.
            session.Options.DeviceNumber = int.Parse(session.Options.Disk.DeviceName.AsSpan(session.Options.DevicePrefix.Length), NumberFormatInfo.InvariantInfo);
            // The as cast yields null for any other service type, which the check below turns into
            // an InvalidOperationException.
            session.Options.Service = session.Disk.ServiceListItem as VirtualDiskHost;

            if (session.Options.Service?.GetVirtualDiskService() == null)
            {
                throw new InvalidOperationException(ResourceStrings.Get(114921987));
            }

            if (DiskMountTasks.CountRunningInstances(session.Options.Service) > 0)
            {
                throw new InvalidOperationException(ResourceStrings.Get(114922233));
            }

            // The cancellation source, the shutdown registration and the progress window are
            // disposed in reverse order on every exit, including the early null returns.
            using (session.Cancellation = new CancellationTokenSource())
            using (var shutdownHandler = new RegisteredEventHandler(DiskMountTasks.GetShutdownEvent(), session.OnShutdown))
            using (var progress = new MainForm2())
            {
                session.Token = session.Cancellation.Token;
                progress.SetCaption(ResourceStrings.Get(114921873));
                progress.SetStatus(ResourceStrings.Get(114921920));
                progress.ShowProgress(this, session.Cancellation);

                // After Initialize, VirtualMachineExists picks the branch: an existing machine
                // skips all disk inspection and only asks for confirmation.
                await Task.Run(session.Initialize);

                if (session.Options.VirtualMachineExists)
                {
                    if (System.Windows.Forms.MessageBox.Show(progress, ResourceStrings.Get(114921504), ResourceStrings.Get(114923429), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return null;
                    }
                }
                else
                {
                    // MountTasks shares the session through resultClosure, so its task field and
                    // ProcessVolumes work on the same Options.
                    var tasks = new MountTasks();
                    tasks.resultClosure = session;

                    progress.SetStatus(ResourceStrings.Get(114923405));
                    session.Options.Volumes.AddRange(NativeFileIO.EnumerateDiskVolumes(session.Disk.DevicePath));

                    try
                    {
                        // Flush failures are only logged; when cancellation was requested the
                        // filter is false, so the exception leaves this method instead of giving
                        // null.
                        await Task.Run(session.FlushVolumesAsync, session.Token);
                    }
                    catch (Exception ex) when (!session.Token.IsCancellationRequested)
                    {
                        Trace.WriteLine(ResourceStrings.Get(114923489) + ExceptionFormatter.Format(ex));
                    }

                    if (session.Token.IsCancellationRequested)
                    {
                        return null;
                    }

                    progress.SetStatus(ResourceStrings.Get(114923482));
                    // Started without awaiting so the UI thread can keep polling for a stuck
                    // object-name query while the handle scan runs.
                    var handlesTask = Task.Run<NativeFileIO.HandleTableEntryInformation[]>(session.WaitForDiskIdleAsync, session.Token);

                    // Each pass waits up to 4000 ms; a last query time of zero means no query was
                    // recorded yet.
                    while (!handlesTask.IsCompleted && !session.Token.IsCancellationRequested)
                    {
                        var entryClosure = new HandleEntryClosure();
                        var lastQueryTime = NativeFileIO.LastObjectNameQueryTime;
                        var elapsed = NativeFileIO.SystemUptime - lastQueryTime;
                        entryClosure.handleEntry = NativeFileIO.LastObjectNameQueryHandleTableEntry;

                        // A query counts as stuck past 3000 ms of uptime: last query at 120 s and
                        // uptime at 123.5 s gives 3500 ms, so the entry is handed off and the loop
                        // ends, leaving handlesTask unawaited.
                        if (entryClosure.handleEntry.HasValue && lastQueryTime != TimeSpan.Zero && elapsed.TotalMilliseconds > 3000d)
                        {
                            Task.Run(entryClosure.HandleStuckEntry);
                            System.Windows.Forms.MessageBox.Show(progress, ResourceStrings.Get(114923067), Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            break;
                        }

                        // Cancelling completes the delay as cancelled; WhenAny does not throw for
                        // that, so the loop condition sees the token and exits.
                        await Task.WhenAny(handlesTask, Task.Delay(4000, session.Token));
                    }

                    // A faulted, cancelled or still running scan skips the process prompt and
                    // execution continues.
                    if (handlesTask.IsCompletedSuccessfully)
                    {
                        var entries = await handlesTask;

                        // Handles held by this process are dropped; each other one is shown as
                        // "name (pid): object".
                        var processNames = entries
                            .Where(PredicateCache.Instance.IsOtherProcessHandle)
                            .Select(PredicateCache.Instance.GetProcessDescription)
                            .ToArray();

                        // An empty list shows no prompt; otherwise anything but OK stops with
                        // null.
                        if (processNames.Length != 0
                            && System.Windows.Forms.MessageBox.Show(progress, ResourceStrings.Get(114923075) + string.Join(Environment.NewLine, processNames), Title, System.Windows.Forms.MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK)
                        {
                            return null;
                        }
                    }

                    if (session.Token.IsCancellationRequested)
                    {
                        return null;
                    }

                    // Started without awaiting so unlocking the BitLocker volumes overlaps mount
                    // point and OS detection. It is awaited below.
                    tasks.task = Task.Run(session.ProcessDevicesAsync, session.Token);

                    if (session.Token.IsCancellationRequested)
                    {
                        return null;
                    }

                    // Mount points are gathered while ProcessDevicesAsync runs in the background.
                    session.Options.MountPoints.AddRange(NativeFileIO.EnumerateDiskVolumesMountPoints(session.Disk.DevicePath));

                    progress.SetCaption(ResourceStrings.Get(114923200));
                    progress.SetStatus(ResourceStrings.Get(114922860));

                    session.Options.OperatingSystems = await Task.Run(session.DetectOperatingSystems, session.Token);

                    if (session.Token.IsCancellationRequested)
                    {
                        return null;
                    }

                    await Task.Run(tasks.ProcessVolumes, session.Token);

                    // A differencing disk needs drive letters, no existing snapshot and at least
                    // one boot file; then either the service supports a write overlay and there
                    // are writable volumes, or every boot file is a read-only path, with the outer
                    // check also requiring overlay support, nested virtualization or no writable
                    // volumes.
                    if (session.Options.DriveLetters.Any())
                    {
                        if (session.Options.ExistingSnapshot == null)
                        {
                            if (session.Options.Service.SupportsWriteOverlay() || session.Options.NestedVirtualization || !session.Options.HasWritableVolumes)
                            {
                                if (session.Options.BootFiles.Count > 0)
                                {
                                    if ((session.Options.Service.SupportsWriteOverlay() && session.Options.HasWritableVolumes)
                                        || session.Options.BootFiles.TrueForAll(global::MountOperations.IsReadOnlyPath))
                                    {
                                        session.Options.UseDifferencingDisk = true;
                                    }
                                }
                            }
                        }

                        if (session.Token.IsCancellationRequested)
                        {
                            return null;
                        }
                    }

                    // The status changes only when device processing is still running; awaiting it
                    // rethrows its failure.
                    if (!tasks.task.IsCompleted)
                    {
                        progress.SetStatus(ResourceStrings.Get(114922860));
                        await tasks.task;
                    }
                }

                // Set on both branches, so an existing machine also gets the default switch name.
                session.Options.DefaultSwitch = global::MountOperations.GetDefaultSwitchName();
                var scope = WmiDiskHelper.GetScope((string)null);

                // Switch listing failures are logged and the options are still returned with
                // whatever entries were added; under cancellation the exception propagates.
                try
                {
                    var labels = new ServiceLabels();

                    // Index 0 always holds an entry with an empty GUID, which is why both labels
                    // are kept at index 1 or later.
                    session.Options.Switches.Add(new DiskIdentity(Guid.Empty, ResourceStrings.Get(114922967)));
                    // Each switch name is parsed as a GUID; a name that is not one throws
                    // FormatException, which the catch below logs.
                    session.Options.Switches.AddRange(WmiDiskHelper.GetSwitches(scope).Select(PredicateCache.Instance.ToDiskIdentity));

                    var defaultSwitch = session.Options.Switches.Find(PredicateCache.Instance.IsDefaultSwitch);
                    if (defaultSwitch != null)
                    {
                        // The default switch keeps its entry, and only a resource suffix is
                        // appended to its name.
                        defaultSwitch.Name = defaultSwitch.Name + ResourceStrings.Get(114922554);
                    }

                    // A switch already named like the first label is reused, and moved to index 1
                    // when found further down; otherwise a placeholder with an empty GUID is
                    // inserted there.
                    labels.first = session.Options.Switches.Find(PredicateCache.Instance.MatchesFirstLabel);
                    if (labels.first == null)
                    {
                        labels.first = new DiskIdentity(Guid.Empty, ResourceStrings.Get(114932296));
                        session.Options.Switches.Insert(1, labels.first);
                    }
                    else
                    {
                        var index = session.Options.Switches.FindIndex(labels.IsFirst);
                        if (index > 1)
                        {
                            session.Options.Switches.RemoveAt(index);
                            session.Options.Switches.Insert(1, labels.first);
                        }
                    }

                    labels.first.Name = ResourceStrings.Get(114922496);

                    // The second label is handled the same way after the first, so inserting it at
                    // index 1 pushes the first to index 2: [empty, A] becomes [empty, L1, A], then
                    // [empty, L2, L1, A].
                    labels.second = session.Options.Switches.Find(PredicateCache.Instance.MatchesSecondLabel);
                    if (labels.second == null)
                    {
                        labels.second = new DiskIdentity(Guid.Empty, ResourceStrings.Get(114932315));
                        session.Options.Switches.Insert(1, labels.second);
                    }
                    else
                    {
                        var index = session.Options.Switches.FindIndex(labels.IsSecond);
                        if (index > 1)
                        {
                            session.Options.Switches.RemoveAt(index);
                            session.Options.Switches.Insert(1, labels.second);
                        }
                    }

                    labels.second.Name = ResourceStrings.Get(114922594);
                }
                catch (Exception ex) when (!session.Token.IsCancellationRequested)
                {
                    Trace.WriteLine(ResourceStrings.Get(114922571) + ExceptionFormatter.Format(ex));
                }

                return session.Options;
            }
        }

        private sealed partial class PredicateCache
        {
            /// <summary>
            /// Compares against the current process id, so only handles opened by other processes
            /// reach the prompt.
            /// </summary>
            internal bool IsOtherProcessHandle(NativeFileIO.HandleTableEntryInformation entry) => entry.ProcessId != Environment.ProcessId;

            internal string GetProcessDescription(NativeFileIO.HandleTableEntryInformation entry) => $"{entry.ProcessName} ({entry.ProcessId}): {entry.ObjectName}";

            /// <summary>
            /// The virtual switch name must be a GUID string; adio becomes the identity's second
            /// argument.
            /// </summary>
            internal DiskIdentity ToDiskIdentity(ManagementWrapper4 virtualSwitch) => new DiskIdentity(Guid.Parse(virtualSwitch.Name), virtualSwitch.adio);

            /// <summary>
            /// Identifies the default switch by identifier rather than by its display name.
            /// </summary>
            internal bool IsDefaultSwitch(DiskIdentity identity) => identity.GetIdentifier() == global::MountOperations.DefaultSwitchId;

            // A switch that already carries a label's name takes that label's place.
            internal bool MatchesFirstLabel(DiskIdentity identity) => string.Equals(identity.GetName(), ResourceStrings.Get(114932296), StringComparison.OrdinalIgnoreCase);

            /// <summary>
            /// Matches the second label's name ignoring case, like MatchesFirstLabel.
            /// </summary>
            internal bool MatchesSecondLabel(DiskIdentity identity) => string.Equals(identity.GetName(), ResourceStrings.Get(114932315), StringComparison.OrdinalIgnoreCase);
        }
    }
}
