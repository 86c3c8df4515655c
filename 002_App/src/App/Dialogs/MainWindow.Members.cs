using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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

	// Start-up: the list's refresh loop and the search for DevIO servers on the network.
	protected override void OnSourceInitialized(EventArgs e)
	{
		HandleSourceInitialized(e);
		backgroundTask = RefreshMountedImagesAsync();
		DiscoverNetworkImages();
	}

	// The window closes only after CloseWindowAsync has detached the disks and ended the loop.
	protected override void OnClosing(CancelEventArgs e)
	{
		if (!isClosing)
		{
			e.Cancel = true;
			if (!isBusy)
			{
				akdz(true);
				_ = CloseWindowAsync();
			}
		}
		else
		{
			cancellationSource.Cancel();
		}

		base.OnClosing(e);
	}

	private ConcurrentQueue<VirtualDiskHost> akdn()
	{
		return pendingItems;
	}

	private EventWaitHandle akdo()
	{
		return refreshEvent;
	}

	private void akdz(bool value)
	{
		isBusy = value;
	}

	private void akea(bool value)
	{
		isClosing = value;
	}

	// The disks selected in the list.
	private IEnumerable<MountedDiskStateView> akds()
	{
		return MountedImagesList.SelectedItems.OfType<MountedDiskStateView>();
	}

	private MountedDiskStateView[] akdr()
	{
		return akds().ToArray();
	}

	// After a change the list is loaded again: the refresh loop waits on this event.
	private void ygm()
	{
		akdo().Set();
	}

	// A host that this window mounted waits in the queue until the list is loaded again.
	private void ygb(VirtualDiskHost host)
	{
		akdn().Enqueue(host);
		ygm();
	}

	// The encryptable volumes on the given disks.
	private static IEnumerable<ManagementObjectComponent> GetEncryptableVolumes(IEnumerable<MountedDiskStateView> views)
	{
		return from view in views
			where view.Volumes != null
			from volume in view.Volumes
			let encryptable = BitLockerNative.GetEncryptableVolume(volume)
			where encryptable != null
			select encryptable;
	}

	private void ygc(VirtualDiskHost host)
	{
		MountedImagesList.SelectedItem = MountedImagesList.Items.OfType<MountedDiskStateView>().FirstOrDefault(view => view.ServiceListItem == host);
	}

	// A disk whose access mode could not be changed.
	private void ygb(MountedDiskStateView disk, string message)
	{
		MessageBox.Show(this, message, disk.DevicePath, MessageBoxButton.OK, MessageBoxImage.Warning);
	}

	// The window's cached delegates (the compiler's lambda cache): each caller names its own here.
	private sealed partial class PredicateCache
	{
		public static readonly PredicateCache Instance = new PredicateCache();
	}
}
