/*
 * Mounts each saved image on the given SCSI adapter and adds every successful mount to the
 * window's list as a VirtualDiskHost queued for selection. Items are handled one at a time, in
 * saved order, and each gets its own try block.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Services;
using LTRData.Extensions.Formatting;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window
    {
        private async Task AutoMountImagesAsync(ScsiAdapter adapter)
        {
            var items = global::MountOptions.GetSaved();

            foreach (var item in items)
            {
                try
                {
                    // When this returns null, no host is built and the item is silently skipped.
                    var service = await DiskImageTasks.CreateDiskCoreAsync(adapter, item.Imagefile, item.DiskAccess, item.ProviderType, item.FakeMBR, item.Flags, item.SectorSize, item.WriteOverlayImagefile, item.RecognizedPartitionTable, false, true, AppEnvironment.GetSettings(), null);
                    if (service != null)
                    {
                        var access = item.DiskAccess;
                        // A read-only mount with the WriteOverlay flag set is shown as
                        // ReadWriteOverlay, because writes go to the overlay image.
                        if (access == VirtualDiskAccess.ReadOnly && (item.Flags & DeviceFlags.WriteOverlay) == DeviceFlags.WriteOverlay)
                        {
                            access = VirtualDiskAccess.ReadWriteOverlay;
                        }

                        // The mounted disk joins the list as the blank-disk job's does.
                        var host = new VirtualDiskHost();
                        host.SetDisplayName(item.Imagefile);
                        host.SetImagePath(item.Imagefile);
                        host.SetIsMounted(true);
                        host.SetAccess(access);
                        host.SetIsPhysicalDisk(item.RecognizedPartitionTable);
                        host.SetDeviceFlags(item.Flags);
                        host.SetService(service);
                        // The fake signature is marked when either FakeMBR is set or the
                        // FakeDiskSignatureIfZero flag is present.
                        host.SetFakeDiskSignature(item.FakeMBR || (item.Flags & DeviceFlags.FakeDiskSignatureIfZero) == DeviceFlags.FakeDiskSignatureIfZero);
                        QueueForSelection(host);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is only traced, so the loop continues with the next saved image.
                    Trace.WriteLine(ResourceStrings.tds(114944207) + item.Imagefile + ResourceStrings.tds(114895849) + ex.JoinMessages());
                }
            }
        }
    }
}
