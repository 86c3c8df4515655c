using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace App.Dialogs;

partial class MainWindow
{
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
}
