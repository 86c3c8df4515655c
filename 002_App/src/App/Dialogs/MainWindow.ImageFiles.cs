/*
 * Mounts a disk image chosen by path or through a file dialog. The image's extension picks the
 * provider that reads it, with native-library checks for two of them and a prompt for unknown
 * types. The disk's details are loaded off the UI thread and decide which access options the
 * access dialog offers. The chosen access then either serves the image's file systems through
 * MountFileSystemAsync or creates a virtual disk through DiskImageTasks. The new host is added
 * under the listed disk that holds the image, when there is one, and selected; failures are logged
 * and shown in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, IComponentConnector, IStyleConnector
{
	private async Task MountImageFileAsync(string path)
	{
		var request = new MountRequest2();
		request.imagePath = path;
		DeviceFlags deviceFlags = default;

		// A blank or missing path falls back to an open-file dialog; cancelling it returns with
		// nothing mounted.
		if (string.IsNullOrWhiteSpace(request.imagePath) || !File.Exists(request.imagePath))
		{
			using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
			{
				openFileDialog.Title = ResourceStrings.Get(114948362);
				openFileDialog.FileName = request.imagePath;
				openFileDialog.ClientGuid = FileDialogClientGuid;
				openFileDialog.Filter = DiskMountTasks.ImageFileFilter;

				if (openFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				request.imagePath = openFileDialog.FileName;

				// The dialog's read-only box sets the flag here, but the access dialog's choice
				// later sets or clears it again.
				if (openFileDialog.ReadOnlyChecked)
				{
					deviceFlags |= DeviceFlags.ReadOnly;
				}
			}
		}

		// The extension is lower-cased, so each resource string compared below matches only in its
		// lower-case form.
		string extension = Path.GetExtension(request.imagePath).ToLowerInvariant();

		if (extension == ResourceStrings.Get(114948369))
		{
			// An image with this extension counts as multi-part raw only when a sibling file with
			// the paired extension exists; otherwise it is read as plain raw. The next branch does
			// the same for the paired extension.
			request.providerType = File.Exists(Path.ChangeExtension(request.imagePath, ResourceStrings.Get(114948460)))
				? DevioServiceFactory.ProviderType.MultiPartRaw
				: DevioServiceFactory.ProviderType.None;
		}
		else if (extension == ResourceStrings.Get(114948460))
		{
			request.providerType = File.Exists(Path.ChangeExtension(request.imagePath, ResourceStrings.Get(114948154)))
				? DevioServiceFactory.ProviderType.MultiPartRaw
				: DevioServiceFactory.ProviderType.None;
		}
		else if (extension == ResourceStrings.Get(114948455)
			|| extension == ResourceStrings.Get(114948466)
			|| extension == ResourceStrings.Get(114948429)
			|| extension == ResourceStrings.Get(114948501))
		{
			request.providerType = DevioServiceFactory.ProviderType.None;
		}
		else if (extension == ResourceStrings.Get(114948440)
			|| extension == ResourceStrings.Get(114948435)
			|| extension == ResourceStrings.Get(114948526))
		{
			request.providerType = DevioServiceFactory.ProviderType.None;
			// These extensions are mounted as a read-only removable CD device.
			deviceFlags = deviceFlags | DeviceFlags.DeviceTypeCD | DeviceFlags.ReadOnly | DeviceFlags.Removable;
		}
		else if (extension == ResourceStrings.Get(114948537)
			|| extension == ResourceStrings.Get(114948532)
			|| extension == ResourceStrings.Get(114948495)
			|| extension == ResourceStrings.Get(114948591))
		{
			// The provider's native library must load before the provider type is set; if it
			// can't, the method returns.
			if (!WindowsAccessCheck.Verify(this))
			{
				return;
			}

			request.providerType = DevioServiceFactory.ProviderType.LibEwf;
		}
		else if (extension == ResourceStrings.Get(114948603)
			|| extension == ResourceStrings.Get(114948575)
			|| extension == ResourceStrings.Get(114948140))
		{
			if (!PrivilegeCheck.Verify(this))
			{
				return;
			}

			request.providerType = DevioServiceFactory.ProviderType.LibQcow;
		}
		else if (extension == ResourceStrings.Get(114948599))
		{
			request.providerType = DevioServiceFactory.ProviderType.LibAFF4;
		}
		else if (extension == ResourceStrings.Get(114948506))
		{
			request.providerType = DevioServiceFactory.ProviderType.DiscUtils;
		}
		else if (extension == ResourceStrings.Get(114948547))
		{
			if (request.imagePath.EndsWith(ResourceStrings.Get(114948149), StringComparison.OrdinalIgnoreCase))
			{
				// The last ten characters are dropped and the extension string appended, giving
				// the descriptor's path; the descriptor is mounted with DiscUtils if it exists,
				// otherwise the file is read as raw.
				string descriptorPath = $"{request.imagePath.AsSpan(0, request.imagePath.Length - 10)}{ResourceStrings.Get(114948547)}";

				if (File.Exists(descriptorPath))
				{
					request.imagePath = descriptorPath;
					request.providerType = DevioServiceFactory.ProviderType.DiscUtils;
				}
				else
				{
					request.providerType = DevioServiceFactory.ProviderType.None;
				}
			}
			else
			{
				request.providerType = DevioServiceFactory.ProviderType.DiscUtils;
			}
		}
		else if (extension.Length > 0
			&& DiscUtils.VirtualDiskManager.SupportedDiskFormats.Contains(extension.Substring(1, extension.Length - 1), StringComparer.OrdinalIgnoreCase))
		{
			request.providerType = DevioServiceFactory.ProviderType.DiscUtils;
		}
		else
		{
			// For any other extension the user decides: No stops, Yes mounts the file as raw.
			if (MessageBox.Show(this, ResourceStrings.Get(114948102), ResourceStrings.Get(114948260), MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				return;
			}

			request.providerType = DevioServiceFactory.ProviderType.None;
		}

		// Null until a service is created, so the catch blocks dispose only a service that exists.
		request.serviceBase = null;
		// Set before the try so the exception filter can read it even if the failure comes before
		// the dialog.
		DevioServiceFactory.VirtualDiskAccess access = default;

		try
		{
			DiskInfo config;

			using (var confirmBox = new AsyncMessageBox(this, ResourceStrings.Get(114904769)))
			{
				// LoadDiskInfo runs on the thread pool while the message box is open; disposing it
				// when the load ends closes it.
				config = await Task.Run(request.LoadDiskInfo);
			}

			if (config.IsOpticalImage())
			{
				deviceFlags = deviceFlags | DeviceFlags.DeviceTypeCD | DeviceFlags.ReadOnly | DeviceFlags.Removable;
			}

			var dialog = CreateDiskAccessDialog();
			dialog.SetReadOnlyChecked(true);

			// CD devices get only read-only access, whatever the provider offers.
			if (NativeStruct.GetDeviceType(deviceFlags) == DeviceFlags.DeviceTypeCD)
			{
				dialog.UpdateAccessOptions(new SingleItemList3<DevioServiceFactory.VirtualDiskAccess>(DevioServiceFactory.VirtualDiskAccess.ReadOnly));
				dialog.SetProtectValue(false);
				dialog.SetPersistValue(true);
			}
			else
			{
				dialog.SetProtectValue(config.IsWritable());

				var accessOptions = DevioServiceFactory.GetSupportedVirtualDiskAccess(request.providerType, request.imagePath).ToList();

				if (!config.SupportsFileSystem())
				{
					accessOptions.Remove(DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem);
					accessOptions.Remove(DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem);
				}

				// Added after the file-system options are filtered, so overlay access is offered
				// even when the provider's list lacks it.
				accessOptions.Add(DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay);
				dialog.UpdateAccessOptions(accessOptions);
				dialog.SetPersistFlag((deviceFlags & DeviceFlags.Removable) == DeviceFlags.Removable);
			}

			dialog.SetSectorSize(config.GetSectorSize());

			if (!dialog.ShowDialog().GetValueOrDefault())
			{
				return;
			}

			// Passed on only as MountFileSystemAsync's deleteOnClose.
			bool created = dialog.IsTempDeleteChecked();

			if (dialog.GetReadOnlyValue())
			{
				deviceFlags |= DeviceFlags.FakeDiskSignatureIfZero;
			}

			if (dialog.IsReadOnlyChecked())
			{
				deviceFlags |= DeviceFlags.ReadOnly;
			}
			else
			{
				deviceFlags &= ~DeviceFlags.ReadOnly;
			}

			if (dialog.GetPersistFlag())
			{
				deviceFlags |= DeviceFlags.Removable;
			}

			access = dialog.GetSelectedAccess();
			uint sectorSize = dialog.GetSectorSize();
			bool overlayPersist = dialog.IsOverlayPersistChecked();
			bool overlayDiscard = dialog.IsOverlayDiscardChecked();
			bool isReadOnly = dialog.IsOverlayTempChecked();
			bool readOnlyFlag = dialog.GetReadOnlyFlag();

			string address = request.imagePath;

			// Only a drive-letter path such as C:\x.img whose volume has the named format is
			// checked for a backing disk.
			if (request.imagePath.Length > 3
				&& request.imagePath[1] == ':'
				&& request.imagePath[2] == '\\'
				&& new DriveInfo(request.imagePath).DriveFormat == ResourceStrings.Get(114948233))
			{
				(string diskPath, DiskLengthCache.DiskImageFormat format) = DiskLengthCache.GetBackingDisk(request.imagePath);

				if (format == DiskLengthCache.DiskImageFormat.None && !string.IsNullOrWhiteSpace(diskPath))
				{
					Trace.WriteLine($"{ResourceStrings.Get(114933419)}{request.imagePath}{ResourceStrings.Get(114948229)}{diskPath}{ResourceStrings.Get(114948302)}");

					using (var diskDevice = new DiskDevice(diskPath, FileAccess.Read))
					{
						// The mount is abandoned only if the disk is writable, online and not
						// read-only (a null policy counts as offline or read-only) and the user
						// does not answer Yes; No is the default button.
						if (diskDevice.IsDiskWritable
							&& !diskDevice.DiskPolicyOffline.GetValueOrDefault(true)
							&& !diskDevice.DiskPolicyReadOnly.GetValueOrDefault(true)
							&& MessageBox.Show(this, ResourceStrings.Get(114948319), ResourceStrings.Get(114928840), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) != MessageBoxResult.Yes)
						{
							return;
						}
					}

					// The display name keeps both paths, while the mount itself reads the backing
					// disk directly.
					address = string.Concat(request.imagePath, ResourceStrings.Get(114913672), diskPath, ResourceStrings.Get(114899351));
					request.imagePath = diskPath;
				}
			}

			// Looked up after the path may have been swapped for the backing disk.
			var diskHandle = FindDiskHandle(request.imagePath);

			// File-system access skips the virtual-disk path; the disk opened here is handed to
			// MountFileSystemAsync with ownsDisk true, and its returned mount points are not used.
			if (access == DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem
				|| access == DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem)
			{
				var options = new AccessClosure();
				options.serviceClosure = request;
				options.fileAccess = access == DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem ? FileAccess.ReadWrite : FileAccess.Read;

				var virtualDisk = await Task.Run(options.OpenVirtualDisk);

				await MountFileSystemAsync(virtualDisk, address, true, options.serviceClosure.imagePath, diskHandle, created, new DiscUtils.FileSystemParameters());

				return;
			}

			bool confirmed = false;

			// Confirmation is only considered for non-physical images with a supported file system
			// that are not removable, and then only for plain read-only, original read-write or
			// overlay access.
			bool canConfirm = !config.IsPhysicalDisk()
				&& config.SupportsFileSystem()
				&& (deviceFlags & DeviceFlags.Removable) != DeviceFlags.Removable;

			if (canConfirm)
			{
				canConfirm = access == DevioServiceFactory.VirtualDiskAccess.ReadOnly
					|| access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal
					|| access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;
			}

			if (canConfirm)
			{
				// With 512-byte sectors, a 1 TiB disk gives 2147483776 sectors and is confirmed; 2
				// TiB gives 4294967424, which is not below the limit, so it goes unconfirmed and,
				// when the warning level is above zero, the user must answer Yes to go on.
				if ((config.DiskSize + 65536L) / sectorSize < 4294967295L)
				{
					confirmed = true;
				}
				else if (DiskMountTasks.GetWarningLevel() > 0
					&& MessageBox.Show(this, ResourceStrings.Get(114950036), ResourceStrings.Get(114949151), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) != MessageBoxResult.Yes)
				{
					return;
				}
			}

			try
			{
				// Without an adapter the method returns silently.
				if (DiskMountTasks.GetAdapter() == null)
				{
					return;
				}

				using (var confirmBox = new AsyncMessageBox(this, ResourceStrings.Get(114904769)))
				{
					request.serviceBase = await DiskImageTasks.CreateDiskAsync(
						this,
						DiskMountTasks.GetAdapter(),
						request.imagePath,
						access,
						request.providerType,
						confirmed,
						deviceFlags,
						sectorSize,
						config.IsPhysicalDisk(),
						readOnlyFlag,
						true,
						AppEnvironment.GetSettings(),
						overlayDiscard,
						overlayPersist);

					if (request.serviceBase == null)
					{
						return;
					}

					// When the temporary-overlay box is ticked and an overlay image exists, that
					// file is deleted at once; a failure is only logged, and the mount goes on.
					if (isReadOnly && !string.IsNullOrWhiteSpace(request.serviceBase.WriteOverlayImageName))
					{
						try
						{
							await Task.Run(request.DeleteWriteOverlayImage);
						}
						catch (Exception ex)
						{
							DiskMountTasks.WriteLog(string.Concat(ResourceStrings.Get(114928114), ExceptionFormatter.Format(ex)));
						}
					}

					var diskHost = new VirtualDiskHost();
					diskHost.SetDisplayName(address);
					diskHost.SetImagePath(request.imagePath);
					diskHost.SetIsMounted(true);
					diskHost.SetAccess(access);
					diskHost.SetIsPhysicalDisk(config.IsPhysicalDisk());
					diskHost.SetDeviceFlags(deviceFlags);
					diskHost.SetService(request.serviceBase);
					// The fake signature is set for disks confirmed above or when the read-only
					// choice added FakeDiskSignatureIfZero.
					diskHost.SetFakeDiskSignature(confirmed || (deviceFlags & DeviceFlags.FakeDiskSignatureIfZero) == DeviceFlags.FakeDiskSignatureIfZero);
					diskHost.SetDetails(config.GetDetails());

					// With no parent disk the host is still queued and selected, just not nested.
					diskHandle?.Children.Add(diskHost);
					QueueForSelection(diskHost);
					SelectHost(diskHost);
				}
			}
			catch (Exception ex)
			{
				// Wrapping keeps the original as inner exception; the filter below uses
				// GetBaseException, so the wrap does not hide its HResult.
				throw new Exception(ResourceStrings.Get(114949223), ex);
			}
		}
		catch (Exception ex) when (ex.GetBaseException().HResult == -2147024891
			&& (access == DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem || access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal))
		{
			if (request.serviceBase != null)
			{
				ExtensionMethods.QueueDispose(request.serviceBase);
			}

			DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex));
			MessageBox.Show(this, ResourceStrings.Get(114949208) + ex.JoinMessages(), ResourceStrings.Get(114949274), MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
		catch (Exception ex)
		{
			if (request.serviceBase != null)
			{
				ExtensionMethods.QueueDispose(request.serviceBase);
			}

			DiskMountTasks.WriteLog(ExceptionFormatter.Format(ex));

			// Cancellations anywhere in the exceptions Enumerate yields are logged but not shown.
			if (!ex.Enumerate().OfType<OperationCanceledException>().Any())
			{
				MessageBox.Show(this, ex.JoinMessages(ResourceStrings.Get(114917879)), ResourceStrings.Get(114949274), MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}
	}

	// The file dialogs keep their last folder under the window's own id.
	private static readonly Guid FileDialogClientGuid = typeof(MainWindow).GUID;

	// The disk in the list whose mounted volumes hold the path. A disk mounted from an image on
	// it becomes its child, so that it goes first when the parent is removed.
	private IDisposableChildren FindDiskHandle(string path) =>
		GetMountedDevices()
			.FirstOrDefault(view => view.MountPoints != null && view.MountPoints.Any(mountPoint => path.StartsWith(mountPoint, StringComparison.OrdinalIgnoreCase)))
			?.ServiceListItem;

	// Plain stand-in for the file-system driver that serves a disk's file systems as drives, whose
	// calls are not part of this program. It finds the file systems with DiscUtils (none fails),
	// registers the disk's host, with a service over its content that closes a disk handed over,
	// and gives the mount points it could serve: none, without the driver.
	private async Task<string[]> MountFileSystemAsync(DiscUtils.VirtualDisk disk, string displayName, bool ownsDisk, string imagePath, IDisposableChildren parent, bool deleteOnClose, DiscUtils.FileSystemParameters parameters)
	{
		// Volume detection runs on the thread pool; the disk counts as usable if any logical
		// volume has at least one detected file system.
		var found = await Task.Run(() => new DiscUtils.VolumeManager(disk).GetLogicalVolumes().Any(volume => DiscUtils.FileSystemManager.DetectFileSystems(volume).Length > 0));

		if (!found)
		{
			if (ownsDisk)
			{
				disk.Dispose();
			}

			// The disk is disposed before throwing only when it was handed over; in
			// MountImageFileAsync this reaches the outer catch blocks, which log and show it.
			throw new NotSupportedException($"No file system found in {displayName}");
		}

		// Access follows whether the disk's content stream can write, not the access the user
		// picked.
		var access = disk.Content.CanWrite ? DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem : DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
		var service = new Ralverio.ImageMounter.Devio.Server.Services.DevioProviderService(imagePath,
			new Ralverio.ImageMounter.Devio.Server.GenericProviders.DevioProviderFromStream(disk.Content, false) { SectorSize = (uint)disk.SectorSize }, access);

		// The service's shutdown closes a disk it owns and, if asked, deletes the image file.
		service.ServiceShutdown += (_, _) =>
		{
			if (ownsDisk)
			{
				disk.Dispose();
			}

			if (deleteOnClose)
			{
				File.Delete(imagePath);
			}
		};

		var host = new VirtualDiskHost();
		host.SetDisplayName(displayName);
		host.SetImagePath(imagePath);
		host.SetIsMounted(true);
		host.SetAccess(access);
		host.SetService(service);
		// Unlike MountImageFileAsync, the host is only queued for selection, not selected.
		parent?.Children.Add(host);
		QueueForSelection(host);

		// Always an empty list of mount points.
		return [];
	}

	// The Expert Witness (E01) and other forensic formats are read through libewf.
	private static class WindowsAccessCheck
	{
		/// <summary>
		/// Checks the library named by DevioProviderLibEwf.LibEwf.
		/// </summary>
		public static bool Verify(Window owner) => VerifyProviderLibrary(owner, Ralverio.ImageMounter.Devio.Server.SpecializedProviders.DevioProviderLibEwf.LibEwf);
	}

	// The QCOW formats are read through libqcow.
	private static class PrivilegeCheck
	{
		public static bool Verify(Window owner) => VerifyProviderLibrary(owner, "libqcow");
	}

	// The provider's native library must load; otherwise the loader's message is shown and the
	// mount stops.
	private static bool VerifyProviderLibrary(Window owner, string name)
	{
		try
		{
			// The library is loaded and freed at once, so this only proves it can be loaded; load
			// failures other than DllNotFoundException are not caught here.
			System.Runtime.InteropServices.NativeLibrary.Free(System.Runtime.InteropServices.NativeLibrary.Load(name, typeof(MainWindow).Assembly, null));
			return true;
		}
		catch (DllNotFoundException ex)
		{
			MessageBox.Show(owner, ex.Message, owner.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			return false;
		}
	}
}
