/*
 * Mounts each disk returned by the context's disk enumerator and gives its first volume a drive
 * letter when none appears on its own. For each disk, the worker queues and registers it with the
 * owning window, looks up the disk's volumes, and polls briefly for an existing mount point. If
 * none turns up, it binds the first free drive letter. The disk is then added under the parent
 * item, if there is one.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Ralverio.ImageMounter.IO.Native;

namespace App.Mounting;

public sealed partial class MountWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, IComponentConnector, IStyleConnector
{
    private sealed partial class MountWorker
    {
        internal async Task MountVolumesAsync()
        {
            // Stores Log in logAction when it is unset, so later calls reuse it. A null result
            // ends the method with nothing registered.
            var disks = context.enumerateDisks(context.progressDialog, cancellationToken, logAction ??= Log);

            if (disks == null)
            {
                return;
            }

            foreach (var disk in disks)
            {
                // Queuing and registering come before volume handling, so disks with no volume or
                // a failed mount are still tracked.
                context.owner.GetPendingDisks().Enqueue(disk);
                context.owner.RegisterDisk(disk);

                var volume = NativeFileIO.EnumerateDiskVolumes(ResourceStrings.GetString(-1978390941) + disk.GetDevice().GetDiskDeviceName()).FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(volume))
                {
                    // Polls at most five times, 300 ms apart (about 1.5 s), giving the system a
                    // chance to assign a mount point itself.
                    for (var attempt = 0; attempt < 5 && !NativeFileIO.EnumerateVolumeMountPoints(volume).Any(); attempt++)
                    {
                        Trace.WriteLine(ResourceStrings.GetString(-1978367353) + volume + ResourceStrings.GetString(-1978367262));
                        await Task.Delay(300).ConfigureAwait(false);
                    }

                    if (!NativeFileIO.EnumerateVolumeMountPoints(volume).Any())
                    {
                        var driveLetter = NativeFileIO.FindFirstFreeDriveLetter();

                        // '\0' means no free letter, and the volume is then left without a mount
                        // point and no warning.
                        if (driveLetter != '\0')
                        {
                            var mountPoint = $"{driveLetter}{ResourceStrings.GetString(-1978367281)}";

                            try
                            {
                                NativeFileIO.SetVolumeMountPoint(mountPoint, volume);
                            }
                            catch (Exception ex)
                            {
                                // A failure only produces a warning, and the loop goes on to the
                                // next disk.
                                ImageMountTasks.ShowWarning($"{ResourceStrings.GetString(-1978367290)}{mountPoint}{ResourceStrings.GetString(-1978367200)}{volume}{ResourceStrings.GetString(-1978395412)}{LTRData.Extensions.Formatting.ExceptionExtensions.JoinMessages(ex)}", default);
                            }
                        }
                    }
                }

                // Added whether or not a mount point was set.
                context.parentItem?.Children.Add(disk);
            }
        }
    }
}
