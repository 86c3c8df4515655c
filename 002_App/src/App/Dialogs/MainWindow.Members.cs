using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace App.Dialogs;

partial class MainWindow
{
	public MainWindow()
	{
		cancellationSource = new CancellationTokenSource();
		pendingItems = new ConcurrentQueue<VirtualDiskHost>();
		refreshEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
		InitializeComponent();
	}

	// Start-up: the list's refresh loop, the search for DevIO servers on the network and the
	// saved mounts.
	protected override async void OnSourceInitialized(EventArgs e)
	{
		HandleSourceInitialized(e);
		backgroundTask = RefreshMountedImagesAsync();
		DiscoverNetworkImages();

		// The saved mounts are read, then mounted again.
		await RunStartupAsync();

		if (DiskMountTasks.GetAdapter() is { } adapter)
		{
			await AutoMountImagesAsync(adapter);
		}
	}

	// The window closes only after CloseWindowAsync has detached the disks and ended the loop.
	protected override void OnClosing(CancelEventArgs e)
	{
		if (!isClosing)
		{
			e.Cancel = true;
			if (!isBusy)
			{
				isBusy = true;
				_ = CloseWindowAsync();
			}
		}
		else
		{
			cancellationSource.Cancel();
		}

		base.OnClosing(e);
	}

	// The disks selected in the list.
	private IEnumerable<MountedDiskStateView> EnumerateSelectedDevices()
	{
		return MountedImagesList.SelectedItems.OfType<MountedDiskStateView>();
	}

	private MountedDiskStateView[] GetSelectedDevices()
	{
		return EnumerateSelectedDevices().ToArray();
	}

	// All the disks in the list.
	private MountedDiskStateView[] GetMountedDevices()
	{
		return MountedImagesList.Items.OfType<MountedDiskStateView>().ToArray();
	}

	// After a change the list is loaded again: the refresh loop waits on this event.
	private void SignalListRefresh()
	{
		refreshEvent.Set();
	}

	// A host that this window mounted waits in the queue until the list is loaded again.
	private void QueueForSelection(VirtualDiskHost host)
	{
		pendingItems.Enqueue(host);
		SignalListRefresh();
	}

	// The encryptable volumes on the given disks.
	private static IEnumerable<ManagementObjectComponent> GetEncryptableVolumes(IEnumerable<MountedDiskStateView> views)
	{
		return from view in views
			where view.Volumes != null
			from volume in view.Volumes
			let encryptable = BitLockerNative.GetEncryptableVolume(volume)
			where !encryptable.IsEmpty
			select encryptable;
	}

	private void SelectHost(VirtualDiskHost host)
	{
		MountedImagesList.SelectedItem = GetMountedDevices().FirstOrDefault(view => view.ServiceListItem == host);
	}

	// A disk whose access mode could not be changed.
	private void ShowDiskWarning(MountedDiskStateView disk, string message)
	{
		MessageBox.Show(this, message, disk.DevicePath, MessageBoxButton.OK, MessageBoxImage.Warning);
	}

	// The licensed job of MenuItem15 and ActionButton04: no surviving job fits it (README).
	private Task yge()
	{
		return Task.CompletedTask;
	}

	// An image file chosen in the open dialog: unpacked where that helps, then mounted.
	private Task OnCommandInvoked(string imagePath)
	{
		return ConvertAndMountAsync(imagePath);
	}

	private Task MountDiskSourceAsync(DiskSourceOptions source)
	{
		var holder = new DiskHolder3();
		holder.disk = source;
		return RunHostGeneratorAsync(holder.CreateHosts, null);
	}

	// The sessions of the hosts that this program has mounted.
	private static IEnumerable<KeyValuePair<Guid, Session2>> GetRunningSessions()
	{
		return DiskMountTasks.GetHosts().SelectMany(host => host.Sessions);
	}

	// Unpacking for the three kinds of compressed image the open job knows: gzip, bzip2 and xz.
	private static Stream WrapStreamFormat1(Stream stream)
	{
		return new GZipStream(stream, CompressionMode.Decompress);
	}

	private static Stream WrapStreamFormat2(Stream stream)
	{
		return new SharpCompress.Compressors.BZip2.BZip2Stream(stream, SharpCompress.Compressors.CompressionMode.Decompress, false);
	}

	private static Stream WrapStreamFormat3(Stream stream)
	{
		return new SharpCompress.Compressors.Xz.XZStream(stream);
	}

	// The window's cached delegates (the compiler's lambda cache): each caller names its own here.
	private sealed partial class PredicateCache
	{
		public static readonly PredicateCache Instance = new PredicateCache();
	}
}
