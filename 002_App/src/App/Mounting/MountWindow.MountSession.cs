/*
 * Builds the state needed before an image-backed disk can be mounted, and replays queued mount
 * requests. PrepareMountSessionAsync validates the device, warns about low memory and a detected
 * hypervisor, then fills a MountSession through a MountContext that every background step reads
 * and writes, so those steps must run in the order shown. Progress and cancellation come from one
 * ProgressDialog and CancellationTokenSource created partway through; most waits check that token
 * and return null when it is set. MountPendingRequestsAsync turns each pending request into a
 * DiskItem and hands it on one at a time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;
using Forms = System.Windows.Forms;

namespace App.Mounting
{
    /// <summary>
    /// Interaction logic for MountWindow.xaml
    /// </summary>
    public sealed partial class MountWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {
        /// <summary>
        /// Returns null when the user declines a prompt or cancels, throws for unsupported devices
        /// or configurations, and otherwise returns the session stored on the context.
        /// </summary>
        private async Task<MountSession?> PrepareMountSessionAsync(DeviceDescriptor device)
        {
            var context = new MountContext
            {
                ybg = this,
                ybi = device
            };

            // Both names are required; the later prefix check and number parse use DeviceName
            // without further null checks.
            if (context.ybi.DeviceName is null || context.ybi.DevicePath is null)
            {
                throw new NotSupportedException(Strings.FileMountUnsupported);
            }

            // The prompt is shown only when the overlay file equals that resource string and urx()
            // is under 0x1000000 (16,777,216); anything but Yes abandons the mount.
            if (context.ybi.DeviceProperties?.WriteOverlayImageFile == ResourceStrings.pka(-1978363142) &&
                MemoryInfo.urx() < 0x1000000UL &&
                MessageBox.Show(
                    this,
                    Messages.LowMemoryWarning,
                    "Warning",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning,
                    MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return null;
            }

            var session = new MountSession(context.ybi);
            session.ptb(NativeStruct.HostCpuSupportsNestedVirtualization);
            context.ybj = session;

            // The throw happens when nwo() is false and either kle() is false or the user does not
            // answer Yes. So with nwo() false, the user is asked only when kle() is true, and Yes
            // lets preparation continue.
            if (!VirtualizationCheck.nwo() &&
                (!ImageMountTasks.kle() ||
                MessageBox.Show(
                    this,
                    Messages.HypervisorAutoPersistentWarningMessage,
                    Strings.WarningTitle,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning,
                    MessageBoxResult.No) != MessageBoxResult.Yes))
            {
                // The hypervisor's id is put in the message unless it is null or equals that
                // resource string.
                if (NativeStruct.HypervisorId is not null && NativeStruct.HypervisorId != ResourceStrings.pka(-1978360561))
                {
                    throw new PlatformNotSupportedException($"Hypervisor \"{NativeStruct.HypervisorId}\" detected, nested virtualization is not supported.");
                }
                else
                {
                    throw new PlatformNotSupportedException($"Hypervisor detected, nested virtualization is not supported.");
                }
            }

            // Only non-removable devices whose name starts with the prefix get past this point.
            // The prefix is stored so its length can be skipped when parsing below.
            if (!context.ybi.Removable && context.ybi.DeviceName.StartsWith(ResourceStrings.pka(-1978369598), StringComparison.Ordinal))
            {
                context.ybj.aecb = ResourceStrings.pka(-1978369598);
            }
            else
            {
                throw new NotSupportedException(Strings.FileMountUnsupported);
            }

            // Parses the digits after the prefix with invariant culture, so a name made of the
            // prefix plus "3" gives 3. A remainder that is not an integer makes int.Parse throw
            // FormatException.
            context.ybj.psw(int.Parse(
                context.ybj.aigl().DeviceName.AsSpan(context.ybj.aecb.Length),
                NumberFormatInfo.InvariantInfo));

            context.ybj.aecc = context.ybi.ServiceListItem as DiskItem;

            // Throws when the list item is not a DiskItem (the 'as' cast gives null) or when its
            // value is null.
            if (context.ybj.aecc?.__n5f87ccd8eb9cc5e1b4d713c8() is null)
            {
                throw new InvalidOperationException(Strings.ServiceNotSpecified);
            }

            // A positive count from ahpf for this item refuses the mount.
            if (ImageMountTasks.ahpf(context.ybj.aecc) > 0)
            {
                throw new InvalidOperationException(Strings.ServiceMountsExist);
            }

            context.ybh = new CancellationTokenSource();

            // These using declarations dispose the token source, event registration and dialog
            // when the method exits, including on early return or exception.
            using var cancellation = context.ybh;

            using var eventHandler = new RegisteredEventHandler(
                ImageMountTasks.ahoy(),
                context.ybp);

            using var progress = new ProgressDialog();

            // Sets the token once, so later background steps all observe the same cancellation.
            context.ybk = context.ybh.Token;

            progress.ikq(Strings.DeviceCreation);
            progress.ikp(Strings.PleaseWait);
            progress.ikp(this, context.ybh);

            // The same delegate that was registered for events above is also run once directly
            // here.
            await Task.Run(context.ybp);

            // When ptc() is true and the user answers Yes, the whole enumeration branch is skipped
            // and preparation jumps to the boot entry list.
            if (context.ybj.ptc())
            {
                if (Forms.MessageBox.Show(
                    progress,
                    Strings.DetectAlreadyAttachMessage,
                    Strings.WarningTitle,
                    Forms.MessageBoxButtons.YesNo,
                    Forms.MessageBoxIcon.Warning) != Forms.DialogResult.Yes)
                {
                    return null;
                }
            }
            else
            {
                var workState = new MountWorkState
                {
                    xuv = context
                };

                progress.ikp(Strings.DiskVolumeEnumeration);
                // The volume list is filled on the calling thread before ajkj runs.
                context.ybj.aiha().AddRange(
                    NativeFileIO.EnumerateDiskVolumes(context.ybi.DevicePath));

                try
                {
                    await Task.Run(context.ajkj);
                }
                catch (Exception ex) when (!context.ybk.IsCancellationRequested)
                {
                    Trace.WriteLine("Cannot enumerate volumes on image: " + ExceptionFormatter.Format(ex));
                }

                if (context.ybk.IsCancellationRequested)
                {
                    return null;
                }

                progress.ikp(Strings.HandleTableSnapshot);

                var handleTableTask = Task.Run(context.ajkk);

                // Polls until the snapshot task finishes or cancellation is requested, waking at
                // most every 4000 ms.
                while (!handleTableTask.IsCompleted && !context.ybk.IsCancellationRequested)
                {
                    var query = new ObjectNameQuery();

                    var lastQueryTime = NativeFileIO.LastObjectNameQueryTime;

                    var elapsed = NativeFileIO.SystemUptime - lastQueryTime;

                    query.ygw = NativeFileIO.LastObjectNameQueryHandleTableEntry;

                    // Example: the last query started at uptime 10.0 s and uptime is now 13.5 s,
                    // so elapsed is 3500 ms, above 3000 ms. The stall message is shown and the
                    // loop ends. A zero last-query time or no entry skips this check.
                    if (query.ygw.HasValue &&
                        lastQueryTime != TimeSpan.Zero &&
                        elapsed.TotalMilliseconds > 3000)
                    {
                        // ygx is started without awaiting so the message box is not blocked.
                        _ = Task.Run(query.ygx);

                        Forms.MessageBox.Show(
                            progress,
                            Strings.HandleScanStallMessage,
                            Title,
                            Forms.MessageBoxButtons.OK,
                            Forms.MessageBoxIcon.Error);

                        break;
                    }

                    _ = await Task.WhenAny(
                        handleTableTask,
                        Task.Delay(4000, context.ybk));
                }

                // False after a stall break, a cancellation or a faulted task, so no open-handle
                // list is shown in those cases.
                if (handleTableTask.IsCompletedSuccessfully)
                {
                    var handles = await handleTableTask;

                    var openHandles = handles
                        .Where(CachedDelegates.MachineChecker.yrc)
                        .Select(CachedDelegates.MachineChecker.ajle)
                        .ToArray();

                    // OK keeps going despite the listed handles; Cancel or closing the box
                    // abandons the mount.
                    if (openHandles.Length != 0)
                    {
                        var result = Forms.MessageBox.Show(
                            progress,
                            string.Concat(
                                Strings.HandlesExistMessage,
                                string.Join(Environment.NewLine, openHandles)),
                            Title,
                            Forms.MessageBoxButtons.OKCancel);

                        if (result != Forms.DialogResult.OK)
                        {
                            return null;
                        }
                    }
                }

                if (context.ybk.IsCancellationRequested)
                {
                    return null;
                }

                // Started in the background so it overlaps the enumeration below. It is awaited
                // only at the end of this branch, and only if it is still running then.
                workState.xuu = Task.Run(context.ybq);

                if (context.ybk.IsCancellationRequested)
                {
                    return null;
                }

                context.ybj.aihb().AddRange(
                    MountHelpers.mpy(context.ybi.DevicePath));

                progress.ikq(Strings.StorageDevicesEnumeration);
                progress.ikp(Strings.LoadingDrivers);

                // If the token is already cancelled, Task.Run does not start the delegate and the
                // await throws.
                context.ybj.aece = await Task.Run(context.ajkl, context.ybk);

                if (context.ybk.IsCancellationRequested)
                {
                    return null;
                }

                // xuw runs after aece is assigned and before the checks on aigy() below.
                await Task.Run(workState.xuw);

                if (context.ybj.aigy().Count > 0)
                {
                    // psw(true) is called only if aebw is null and aigw() has entries. It also
                    // needs kye(), ptb() or a false aigx(). Finally, either kye() and aigx() must
                    // both be true, or every aigw() entry must pass ahxk.
                    if (context.ybj.aebw == null &&
                        (context.ybj.aecc.kye() || context.ybj.ptb() || !context.ybj.aigx()) &&
                        context.ybj.aigw().Count > 0 &&
                        ((context.ybj.aecc.kye() && context.ybj.aigx()) ||
                            context.ybj.aigw().TrueForAll(MountHelpers.ahxk)))
                    {
                        context.ybj.psw(true);
                    }

                    if (context.ybk.IsCancellationRequested)
                    {
                        return null;
                    }
                }

                if (!workState.xuu.IsCompleted)
                {
                    progress.ikp(Strings.LoadingDrivers);

                    await workState.xuu;
                }
            }

            context.ybj.aebz = MountHelpers.mpv();

            // Passing null explicitly selects the string overload of kvp.
            var bootStore = BootConfigStore.kvp((string?)null);

            try
            {
                var pair = new BootOptionPair();

                // Index 0 is always this Guid.Empty entry, which is why the entries below are
                // inserted at index 1.
                context.ybj.aigp().Add(
                    new BootEntry(
                        Guid.Empty,
                        Strings.Detect));

                context.ybj.aigp().AddRange(
                    BootConfigStore.ahqi(bootStore)
                        .Select(CachedDelegates.MachineChecker.yrc));

                // The first entry matching yrc gets the Recommended suffix appended to its text.
                var recommended = context.ybj.aigp().Find(CachedDelegates.MachineChecker.yrc);

                if (recommended is not null)
                {
                    recommended.cup($"{recommended.cuq()} - {Strings.Recommended}");
                }

                pair.yka = context.ybj.aigp().Find(CachedDelegates.MachineChecker.yrd);

                // If no yrc entry exists, a placeholder with Guid.Empty is inserted at index 1. An
                // existing one found further down is moved to index 1, and one already at index 1
                // stays there.
                if (pair.yka is null)
                {
                    pair.yka = new BootEntry(
                        Guid.Empty,
                        ResourceStrings.pka(-1978371164));

                    context.ybj.aigp().Insert(1, pair.yka);
                }
                else
                {
                    var index = context.ybj.aigp().FindIndex(pair.ykc);

                    if (index > 1)
                    {
                        context.ybj.aigp().RemoveAt(index);
                        context.ybj.aigp().Insert(1, pair.yka);
                    }
                }

                pair.yka.cup(ResourceStrings.pka(-1978358254));

                pair.ykb = context.ybj.aigp().Find(CachedDelegates.MachineChecker.yre);

                // Inserting or moving this entry to index 1 pushes the pair.yka entry placed above
                // from 1 to 2. The list then starts with Detect, then ykb, then yka.
                if (pair.ykb is null)
                {
                    pair.ykb = new BootEntry(
                        Guid.Empty,
                        ResourceStrings.pka(-1978371151));

                    context.ybj.aigp().Insert(1, pair.ykb);
                }
                else
                {
                    var index = context.ybj.aigp().FindIndex(pair.ykd);

                    if (index > 1)
                    {
                        context.ybj.aigp().RemoveAt(index);
                        context.ybj.aigp().Insert(1, pair.ykb);
                    }
                }

                pair.ykb.cup(ResourceStrings.pka(-1978358196));
            }
            catch (Exception ex) when (!context.ybk.IsCancellationRequested)
            {
                Trace.WriteLine("Cannot enumerate NDMP backup tools: " + ExceptionFormatter.Format(ex));
            }

            return context.ybj;
        }

        /// <summary>
        /// Each request is handled in its own try block, so a thrown exception only skips that
        /// request.
        /// </summary>
        private async Task MountPendingRequestsAsync(object owner)
        {
            foreach (var request in MountRequest.iuv())
            {
                try
                {
                    var service = await DialogService.frq(
                        owner,
                        request.Imagefile,
                        request.DiskAccess,
                        request.ProviderType,
                        request.FakeMBR,
                        request.Flags,
                        request.SectorSize,
                        request.WriteOverlayImagefile,
                        request.RecognizedPartitionTable,
                        false,
                        true,
                        AppPathProvider.aiku(),
                        default);

                    // A null service ends the whole loop, so later requests are not attempted.
                    if (service is null)
                    {
                        return;
                    }

                    var item = new DiskItem();
                    item.kyc(request.Imagefile);
                    item.kyc(request.DiskAccess);
                    item.kyc(request.RecognizedPartitionTable);
                    item.kyc(request.Flags);
                    item.kyc(service);

                    // True when either the request's FakeMBR is set or Flags carries the FakeMbr
                    // bit. For example, Flags with FakeMbr and FakeMBR false still gives true.
                    item.kye(
                        request.FakeMBR ||
                        (request.Flags & VirtualDiskDevice.FakeMbr) == VirtualDiskDevice.FakeMbr);

                    // The access value is replaced by SuperReadOnly only when it equals ReadOnly
                    // and also has the EnableFileAccessRead bit set.
                    if (item.__n5f87ccd8eb9cc5e1b4d713c8()
                        == DevioServiceFactory.VirtualDiskAccess.ReadOnly &&
                        (item.__n5f87ccd8eb9cc5e1b4d713c8()
                            & DevioServiceFactory.VirtualDiskAccess.EnableFileAccessRead)
                            == DevioServiceFactory.VirtualDiskAccess.EnableFileAccessRead)
                    {
                        item.kyc(
                            DevioServiceFactory.VirtualDiskAccess.SuperReadOnly);
                    }

                    ResolveInputPathAsync(item);
                    xre(item);
                }
                catch (Exception ex)
                {
                    // JoinMessages puts the exception's messages on one log line before moving to
                    // the next request.
                    Trace.WriteLine(
                        "Failed to mount " +
                        request.Imagefile +
                        ", proceeding with next media file or next writable storage: " +
                        ex
                            .JoinMessages());
                }
            }
        }
    }
}
