/*
 * Mounts a disk image file as a virtual disk from this window. It takes a path, or asks for one
 * with a file dialog, and picks a ProviderType and device flags from the file extension. It then
 * probes the image on a worker thread and shows MountOptionsDialog with the access modes that fit.
 * If the chosen access is a file-system mode, it opens the image as a DiscUtils.VirtualDisk and
 * passes it on. Otherwise it mounts the image through DialogService.frq and records the result as
 * a DiskItem. Failures dispose any service already created, are logged, and are shown to the user.
 */
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Buffers;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace App.Mounting;

public sealed partial class MountWindow : Window
{
    private async Task MountImageFileAsync(string imagePath)
    {
        MountSettings settings = new MountSettings();
        settings.zam = imagePath;
        // Flags start empty. ReadOnly can be added by the file dialog, the extension checks or the
        // probe, and the options dialog later sets or clears it.
        DeviceFlags deviceFlags = 0;

        // The file dialog opens only when the given path is blank or does not name an existing
        // file. Cancelling it ends the method with nothing mounted.
        if (string.IsNullOrWhiteSpace(settings.zam) || !File.Exists(settings.zam))
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = ResourceStrings.pka(-1978353714);
                openFileDialog.FileName = settings.zam;
                openFileDialog.ClientGuid = DialogClientGuid;
                openFileDialog.Filter = ImageMountTasks.klb;

                if (openFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                settings.zam = openFileDialog.FileName;
                if (openFileDialog.ReadOnlyChecked)
                {
                    deviceFlags |= DeviceFlags.ReadOnly;
                }
            }
        }

        // Path.GetExtension keeps the leading dot, and the value is lowercased before the ordinal
        // == comparisons below.
        string extension = Path.GetExtension(settings.zam).ToLowerInvariant();

        // For this extension, the provider depends on whether a sibling file with the same base
        // name and a second extension exists: MultiPartRaw if it does, None if not.
        if (extension == ResourceStrings.pka(-1978353705))
        {
            if (File.Exists(Path.ChangeExtension(settings.zam, ResourceStrings.pka(-1978355483))))
            {
                settings.zan = ProviderType.MultiPartRaw;
            }
            else
            {
                settings.zan = ProviderType.None;
            }
        }
        else if (extension == ResourceStrings.pka(-1978355618)
            || extension == ResourceStrings.pka(-1978355672)
            || extension == ResourceStrings.pka(-1978355651)
            || extension == ResourceStrings.pka(-1978355658))
        {
            settings.zan = ProviderType.None;
        }
        else if (extension == ResourceStrings.pka(-1978355701)
            || extension == ResourceStrings.pka(-1978355684)
            || extension == ResourceStrings.pka(-1978355695))
        {
            settings.zan = ProviderType.None;
            // These extensions always get CD device type, ReadOnly and Removable before probing.
            deviceFlags = deviceFlags | DeviceFlags.DeviceTypeCD | DeviceFlags.ReadOnly | DeviceFlags.Removable;
        }
        else if (extension == ResourceStrings.pka(-1978355606)
            || extension == ResourceStrings.pka(-1978355585)
            || extension == ResourceStrings.pka(-1978355600)
            || extension == ResourceStrings.pka(-1978355632))
        {
            // If this check returns false, the method stops silently and nothing is mounted.
            if (!AccessChecker.oao(this))
            {
                return;
            }

            settings.zan = ProviderType.LibEwf;
        }
        else if (extension == ResourceStrings.pka(-1978355548)
            || extension == ResourceStrings.pka(-1978355584)
            || extension == ResourceStrings.pka(-1978355561))
        {
            if (!PrivilegeChecker.uox(this))
            {
                return;
            }

            settings.zan = ProviderType.LibQcow;
        }
        else if (extension == ResourceStrings.pka(-1978355528))
        {
            settings.zan = ProviderType.LibAFF4;
        }
        else if (extension == ResourceStrings.pka(-1978355643))
        {
            settings.zan = ProviderType.DiscUtils;
        }
        else if (extension == ResourceStrings.pka(-1978355572))
        {
            // A path ending in this suffix is redirected to a companion descriptor file. The code
            // drops the last ten characters and appends the extension string, so a 30-character
            // path keeps its first 20 characters. If that descriptor is missing, the original path
            // is kept with ProviderType.None.
            if (settings.zam.EndsWith(ResourceStrings.pka(-1978355458), StringComparison.OrdinalIgnoreCase))
            {
                string descriptorPath = $"{settings.zam.AsSpan(0, settings.zam.Length - 10)}{ResourceStrings.pka(-1978355572)}";
                if (File.Exists(descriptorPath))
                {
                    settings.zam = descriptorPath;
                    settings.zan = ProviderType.DiscUtils;
                }
                else
                {
                    settings.zan = ProviderType.None;
                }
            }
            else
            {
                settings.zan = ProviderType.DiscUtils;
            }
        }
        else if (extension.Length > 0
            && DiscUtils.VirtualDiskManager.SupportedDiskFormats.Contains(extension.Substring(1, extension.Length - 1), StringComparer.OrdinalIgnoreCase))
        {
            settings.zan = ProviderType.DiscUtils;
        }
        else
        {
            // For an unrecognised extension, the user confirms before a mount with
            // ProviderType.None is tried; answering No aborts.
            if (MessageBox.Show(this, ResourceStrings.pka(-1978355511), ResourceStrings.pka(-1978355345), MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            settings.zan = ProviderType.None;
        }

        // zao is cleared so the catch blocks' QueueDispose only runs once a service has actually
        // been created. access is declared outside the try so the exception filter can read it; it
        // stays 0 if failure comes before the options dialog.
        settings.zao = null;
        VirtualDiskAccess access = 0;

        try
        {
            ImageProbeResult probe;
            using (AsyncMessageBox waitBox = new AsyncMessageBox(this, ResourceStrings.pka(-1978374081)))
            {
                // The probe runs on a worker thread while the wait box is shown, and the box
                // closes as soon as the probe completes.
                probe = await Task.Run(settings.zap);
            }

            // A probe result can force the same CD, ReadOnly and Removable flags as the extension
            // check above.
            if (probe.eya())
            {
                deviceFlags = deviceFlags | DeviceFlags.DeviceTypeCD | DeviceFlags.ReadOnly | DeviceFlags.Removable;
            }

            MountOptionsDialog optionsDialog = ajjp();
            optionsDialog.xkb(true);
            // A CD-type device is offered only ReadOnly access.
            if (NativeStruct.GetDeviceType(deviceFlags) == DeviceFlags.DeviceTypeCD)
            {
                optionsDialog.xjy(SingleValueEnumerable.Get(VirtualDiskAccess.ReadOnly));
                optionsDialog.xkc(false);
                optionsDialog.xkd(true);
            }
            else
            {
                optionsDialog.xkc(probe.exy());
                // The access list comes from the provider and path. File-system modes are removed
                // unless probe.exz() holds, and ReadWriteOverlay is always appended.
                var supportedAccess = DevioServiceFactory.GetSupportedVirtualDiskAccess(settings.zan, settings.zam).ToList();
                if (!probe.exz())
                {
                    supportedAccess.Remove(VirtualDiskAccess.ReadOnlyFileSystem);
                    supportedAccess.Remove(VirtualDiskAccess.ReadWriteFileSystem);
                }
                supportedAccess.Add(VirtualDiskAccess.ReadWriteOverlay);
                optionsDialog.xjy(supportedAccess);
                optionsDialog.xjz((deviceFlags & DeviceFlags.Removable) == DeviceFlags.Removable);
            }
            optionsDialog.xjy(probe.agyt());

            // ShowDialog returns a nullable bool, and both false and null cancel the mount.
            if (!optionsDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            var fileSystemOptions = optionsDialog.xkh();
            if (optionsDialog.xjy())
            {
                deviceFlags |= DeviceFlags.FakeDiskSignatureIfZero;
            }
            // The dialog's choice overrides any ReadOnly flag set earlier by the file dialog, the
            // extension or the probe.
            if (optionsDialog.xkb())
            {
                deviceFlags |= DeviceFlags.ReadOnly;
            }
            else
            {
                deviceFlags &= ~DeviceFlags.ReadOnly;
            }
            if (optionsDialog.xjz())
            {
                deviceFlags |= DeviceFlags.Removable;
            }

            access = optionsDialog.ajiw();
            uint sectorSize = optionsDialog.ajix();
            bool mountOption1 = optionsDialog.xkc();
            bool mountOption2 = optionsDialog.xkd();
            bool prepareWriteOverlay = optionsDialog.xke();
            bool mountOption3 = optionsDialog.xka();
            string displayPath = settings.zam;

            // Only applies to a path of the form "X:\..." on a drive whose format matches this
            // string. Such a path is swapped for the physical path that VolumeRegistry.lsp
            // returns.
            if (settings.zam.Length > 3
                && settings.zam[1] == ':'
                && settings.zam[2] == '\\'
                && new DriveInfo(settings.zam).DriveFormat == ResourceStrings.pka(-1978355334))
            {
                string physicalPath = VolumeRegistry.lsp(settings.zam);
                if (!string.IsNullOrWhiteSpace(physicalPath))
                {
                    Trace.WriteLine($"{ResourceStrings.pka(-1978368105)}{settings.zam}{ResourceStrings.pka(-1978355378)}{physicalPath}{ResourceStrings.pka(-1978355279)}");

                    using (DiskDevice device = new DiskDevice(physicalPath, FileAccess.Read))
                    {
                        // If the physical disk is writable, online and not read-only, the user
                        // must answer Yes to go on. The default button is No, and any other answer
                        // aborts.
                        if (device.IsDiskWritable
                            && !device.DiskPolicyOffline.GetValueOrDefault(true)
                            && !device.DiskPolicyReadOnly.GetValueOrDefault(true)
                            && MessageBox.Show(this, ResourceStrings.pka(-1978355328), ResourceStrings.pka(-1978364047), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }

                    displayPath = string.Concat(settings.zam, ResourceStrings.pka(-1978384030), physicalPath, ResourceStrings.pka(-1978400616));
                    // From here on the physical path is mounted, while displayPath shows the
                    // original path together with the physical one.
                    settings.zam = physicalPath;
                }
            }

            // Uses the possibly replaced path. The result may be null, which the ?. further down
            // allows for.
            var volumeContext = ajjf(settings.zam);

            // File-system access bypasses the device mount. The VirtualDisk is opened on a worker
            // thread, with write access only for ReadWriteFileSystem, handed to
            // ResolveInputPathAsync, and no DiskItem is created.
            if (access == VirtualDiskAccess.ReadOnlyFileSystem || access == VirtualDiskAccess.ReadWriteFileSystem)
            {
                DiskOpenContext diskOpenContext = new DiskOpenContext();
                diskOpenContext.yns = settings;
                diskOpenContext.ynr = access == VirtualDiskAccess.ReadWriteFileSystem ? FileAccess.ReadWrite : FileAccess.Read;
                DiscUtils.VirtualDisk disk = await Task.Run(diskOpenContext.ynt);
                await ResolveInputPathAsync(disk, displayPath, true, diskOpenContext.yns.zam, volumeContext, fileSystemOptions);
                return;
            }

            bool useFakeMbr = false;
            // The size check applies only when exx() is false, exz() is true, the device is not
            // Removable, and access is ReadOnly, ReadWriteOriginal or ReadWriteOverlay.
            bool checkDiskSize = !probe.exx() && probe.exz() && !((deviceFlags & DeviceFlags.Removable) == DeviceFlags.Removable);
            if (checkDiskSize)
            {
                checkDiskSize = access == VirtualDiskAccess.ReadOnly
                    || access == VirtualDiskAccess.ReadWriteOriginal
                    || access == VirtualDiskAccess.ReadWriteOverlay;
            }
            if (checkDiskSize)
            {
                // 65536 bytes are added to the image size before dividing by the sector size. For
                // example, 1,000,000,000 bytes at 512 bytes per sector gives 1,953,253, below
                // uint.MaxValue, so useFakeMbr becomes true. A result at or above uint.MaxValue
                // asks for confirmation only when ahou() is positive.
                if ((probe.DiskSize + 65536L) / sectorSize < uint.MaxValue)
                {
                    useFakeMbr = true;
                }
                else if (ImageMountTasks.ahou() > 0)
                {
                    MessageBoxResult answer = MessageBox.Show(this, ResourceStrings.pka(-1978355105), ResourceStrings.pka(-1978352448), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                    if (answer != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
            }

            try
            {
                // Without a non-null ahot() there is nothing to mount with, so the method returns
                // quietly.
                if (ImageMountTasks.ahot() is null)
                {
                    return;
                }

                using (AsyncMessageBox waitBox = new AsyncMessageBox(this, ResourceStrings.pka(-1978374081)))
                {
                    // All gathered settings are passed to the mount call. A null result ends the
                    // method with no DiskItem recorded.
                    settings.zao = await DialogService.frq(ImageMountTasks.ahot(), this, settings.zan, deviceFlags, settings.zam, sectorSize, access, mountOption1, mountOption2, useFakeMbr, probe.exx(), mountOption3, AppPathProvider.aiku(), true);
                    if (settings.zao is null)
                    {
                        return;
                    }

                    // Overlay preparation runs only when requested and when the service reports an
                    // overlay image name. Its failure is logged but does not undo the mount.
                    if (prepareWriteOverlay && !string.IsNullOrWhiteSpace(settings.zao.WriteOverlayImageName))
                    {
                        try
                        {
                            await Task.Run(settings.ajlr);
                        }
                        catch (Exception ex)
                        {
                            ImageMountTasks.ahpc(string.Concat(ResourceStrings.pka(-1978367365), ExceptionFormatter.Format(ex)));
                        }
                    }

                    // The DiskItem records both paths, access, flags, the service and whether a
                    // fake MBR or fake signature is in use. It is added to the volume context when
                    // there is one, then passed on to ResolveInputPathAsync and xre.
                    DiskItem diskItem = new DiskItem();
                    diskItem.kyc(displayPath);
                    diskItem.kye(settings.zam);
                    diskItem.kyf(true);
                    diskItem.kyc(access);
                    diskItem.kyc(probe.exx());
                    diskItem.kyc(deviceFlags);
                    diskItem.kyc((IVirtualDiskService)settings.zao);
                    diskItem.kye(useFakeMbr || (deviceFlags & DeviceFlags.FakeDiskSignatureIfZero) == DeviceFlags.FakeDiskSignatureIfZero);
                    diskItem.__n5f87ccd8eb9cc5e1b4d713c8(probe.agyu());
                    volumeContext?.afdn.Add(diskItem);
                    ResolveInputPathAsync(diskItem);
                    xre(diskItem);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the mount stage is wrapped in a new exception, so the outer
                // filters read the HResult through GetBaseException.
                throw new Exception(ResourceStrings.pka(-1978352344), ex);
            }
        }
        catch (Exception ex) when (ex.GetBaseException().HResult == -2147024891
            && (access == VirtualDiskAccess.ReadWriteFileSystem || access == VirtualDiskAccess.ReadWriteOriginal))
        {
            settings.zao?.QueueDispose();
            ImageMountTasks.ahpc(ExceptionFormatter.Format(ex));
            MessageBox.Show(this, string.Concat(ResourceStrings.pka(-1978352373), LTRData.Extensions.Formatting.ExceptionExtensions.JoinMessages(ex)), ResourceStrings.pka(-1978352315), MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        catch (Exception ex)
        {
            settings.zao?.QueueDispose();
            ImageMountTasks.ahpc(ExceptionFormatter.Format(ex));
            // Failures that contain an OperationCanceledException anywhere in the exception chain
            // are logged but not shown to the user.
            if (!LTRData.Extensions.Formatting.ExceptionExtensions.Enumerate(ex).OfType<OperationCanceledException>().Any())
            {
                MessageBox.Show(this, LTRData.Extensions.Formatting.ExceptionExtensions.JoinMessages(ex, ResourceStrings.pka(-1978357738)), ResourceStrings.pka(-1978352315), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
