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
            var items = global::MountOptions.lsl();

            foreach (var item in items)
            {
                // Each image has its own try block, so a failing image is logged and the loop
                // continues with the next one.
                try
                {
                    var service = await DiskImageTasks.irm(adapter, item.Imagefile, item.DiskAccess, item.ProviderType, item.FakeMBR, item.Flags, item.SectorSize, item.WriteOverlayImagefile, item.RecognizedPartitionTable, false, true, AppEnvironment.aitl(), null);
                    // A null service is skipped without any log entry.
                    if (service != null)
                    {
                        // FakeMBR ends up true if either the saved FakeMBR or the
                        // FakeDiskSignatureIfZero flag is set.
                        var options = new MountOptions
                        {
                            Imagefile = item.Imagefile,
                            DiskAccess = item.DiskAccess,
                            RecognizedPartitionTable = item.RecognizedPartitionTable,
                            Flags = item.Flags,
                            Service = service,
                            FakeMBR = item.FakeMBR || (item.Flags & DeviceFlags.FakeDiskSignatureIfZero) == DeviceFlags.FakeDiskSignatureIfZero
                        };

                        // A read-only entry with the WriteOverlay flag is passed on as
                        // ReadWriteOverlay; this is the only case where the saved access mode is
                        // changed.
                        if (options.DiskAccess == VirtualDiskAccess.ReadOnly && (options.Flags & DeviceFlags.WriteOverlay) == DeviceFlags.WriteOverlay)
                        {
                            options.DiskAccess = VirtualDiskAccess.ReadWriteOverlay;
                        }

                        OnCommandInvoked(options);
                        OnRefreshRequested(options);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ResourceStrings.tds(114944207) + item.Imagefile + ResourceStrings.tds(114895849) + ex.JoinMessages());
                }
            }
        }
    }
}
