/*
 * Attaches a set of disks to a chosen virtual machine one at a time, behind a cancellable progress
 * dialog whose status updates all go through one shared throttled reporter. Each disk takes one of
 * two paths, chosen by a prefix of its device path. The first path resolves a volume from the
 * disk's drive-letter mount point and attaches it to a controller, first calling on the VM when no
 * controller is found. The second path may take the disk offline, then attaches it by its parsed
 * disk number. A failed check or declined prompt returns at once, so later disks in the sequence
 * are not attached.
 */
using Ralverio.ImageMounter.Data;
using Ralverio.ImageMounter.IO.Devices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;

namespace App.Mounting;

public sealed partial class MountWindow : System.Windows.Window, System.Windows.Forms.IWin32Window
{
	private async Task AttachDisksToVirtualMachineAsync(LorreVan.Utils.ViewClass.VMItem vmItem, IEnumerable<DiskStateView> disks)
	{
		ManagementScope scope = BootConfigStore.kvp((string?)null);
		using CancellationTokenSource cts = new CancellationTokenSource();
		using ProgressDialog progress = new ProgressDialog();
		using VolumeHandle? vm = BootConfigStore.kvp(scope, vmItem.ajmf());
		// An unresolved VM ends the method silently, before the progress dialog is shown.
		if (vm == null)
		{
			return;
		}
		CancellationToken cancellationToken = cts.Token;
		// Status events reach ShowJobStatus through AsyncHelper.ofh, called with the argument 200;
		// every later attach call shares this delegate.
		Func<DiskChangeEvent, CancellationToken, Task> reportStatus = AsyncHelper.ofh(new Action<DiskChangeEvent>(status => ShowJobStatus(progress, status)), 200);
		progress.ikp((System.Windows.Forms.IWin32Window)this, cts);
		progress.ikq(ResourceStrings.pka(-1978363990));
		foreach (DiskStateView disk in disks)
		{
			// Disks without a device path are skipped rather than aborting the loop.
			if (disk.DevicePath == null)
			{
				continue;
			}
			progress.ikp(string.Concat(ResourceStrings.pka(-1978364025), disk.ImagePath, ResourceStrings.pka(-1978364010)));
			if (disk.DevicePath.StartsWith(ResourceStrings.pka(-1978364889), StringComparison.OrdinalIgnoreCase))
			{
				AccessMode state = BootConfigStore.kvp(vm);
				// Any state other than AccessMode.G1 stops the whole method, not just this disk.
				if (state != AccessMode.G1)
				{
					System.Windows.Forms.MessageBox.Show(progress, ResourceStrings.pka(-1978363915), Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				string? driveLetterPath = disk.MountPoints?.FirstOrDefault(mountPoint => IsDriveLetterMountPoint(mountPoint));
				// At least two characters are required because the volume query below reads the
				// first two.
				if (driveLetterPath == null || driveLetterPath.Length < 2)
				{
					System.Windows.Forms.MessageBox.Show(progress, ResourceStrings.pka(-1978365950), Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				VolumeLocator? volume = VolumeLocator.ryu((System.Management.ManagementScope?)null, $"{ResourceStrings.pka(-1978365862)}{driveLetterPath.AsSpan(0, 2)}{ResourceStrings.pka(-1978400756)}").OfType<VolumeLocator>().FirstOrDefault();
				if (volume == null)
				{
					return;
				}
				// When no controller is found, one call is made on the VM and the lookup is
				// repeated, so the attach below receives the freshly queried value.
				var controller = BootConfigStore.kvp(BootConfigStore.kvp(vm, 1), 1);
				if (controller == null)
				{
					await AsyncHelper.ofh(vm, ResourceStrings.pka(-1978365782), 1, 1, ResourceStrings.pka(-1978367735), null, reportStatus, cancellationToken);
					controller = BootConfigStore.kvp(BootConfigStore.kvp(vm, 1), 1);
				}
				else
				{
					await AsyncHelper.ofh(controller, reportStatus, cancellationToken);
				}
				await AsyncHelper.ofh(vm, controller, ResourceStrings.pka(-1978365798), volume.aevc, reportStatus, cancellationToken);
			}
			else if (disk.DevicePath.StartsWith(ResourceStrings.pka(-1978378136), StringComparison.OrdinalIgnoreCase))
			{
				bool? offline;
				using (DiskDevice device = new DiskDevice(disk.DevicePath, FileAccess.ReadWrite))
				{
					offline = device.DiskPolicyOffline;
				}
				// Only an explicit false prompts; null or true skip straight to attaching.
				if (offline == false)
				{
					System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(progress, string.Concat(ResourceStrings.pka(-1978365746), disk.DeviceName, ResourceStrings.pka(-1978365730)), ResourceStrings.pka(-1978365553), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					switch (answer)
					{
						case System.Windows.Forms.DialogResult.Cancel:
							// Cancel leaves the whole method by exception; No falls through and
							// attaches the disk without taking it offline.
							throw new OperationCanceledException();
						case System.Windows.Forms.DialogResult.Yes:
							progress.ikp(ResourceStrings.pka(-1978365548));
							// Task.Run moves the offline work off the calling thread while the
							// dialog stays responsive.
							await Task.Run(() => TakeDiskOfflineAsync(disk, progress, cancellationToken));
							break;
					}
				}
				progress.ikp(ResourceStrings.pka(-1978365445));
				// Everything from index 17 onward must be digits. For example, a 17-character
				// prefix followed by "3" gives disk number 3; any other text makes int.Parse
				// throw.
				int diskNumber = int.Parse(disk.DevicePath.AsSpan(17), NumberFormatInfo.InvariantInfo);
				string controllerType = ResourceStrings.pka(-1978365398);
				int controllerNumber = 0;
				int location = BootConfigStore.ahqv(vm, controllerType, controllerNumber);
				// When aeqk is 3, a fixed controller number 1 and location 0 replace the computed
				// location, and the dismount-task check is skipped.
				if (vm.aeqk == 3)
				{
					controllerType = ResourceStrings.pka(-1978365782);
					controllerNumber = 1;
					location = 0;
				}
				else
				{
					// When ajjm has no entry for this VM, FirstOrDefault yields a default pair
					// whose Value is null, so no prompt appears.
					DismountTask? existingTask = ajjm().FirstOrDefault(entry => IsVirtualMachineDisk(entry, vmItem)).Value;
					if (existingTask != null && !existingTask.agat.aigu())
					{
						System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(ResourceStrings.pka(-1978365420), Title, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation);
						if (result != System.Windows.MessageBoxResult.Yes)
						{
							// Declining abandons this disk and every remaining one.
							return;
						}
					}
				}
				Trace.WriteLine($"{ResourceStrings.pka(-1978362790)}{diskNumber}{ResourceStrings.pka(-1978362689)}{controllerType}{ResourceStrings.pka(-1978362734)}{controllerNumber}{ResourceStrings.pka(-1978377817)}{location}");
				await AsyncHelper.ofh(vm, controllerType, controllerNumber, location, diskNumber, reportStatus, cancellationToken);
			}
		}
	}
}
