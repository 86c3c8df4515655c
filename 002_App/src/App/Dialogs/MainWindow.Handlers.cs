using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Dialogs;

partial class MainWindow
{
	// Click 1 and ActionButton01: mount an image file.
	private void ygb(object sender, RoutedEventArgs e)
	{
		MountNewImage();
	}

	// The list's selection decides which commands are enabled: those that act on the selected disks.
	private void ygb(object sender, SelectionChangedEventArgs e)
	{
		bool selected = MountedImagesList.SelectedItems.Count != 0;
		foreach (UIElement command in new UIElement[] { MenuItem02, MenuItem05, MenuItem07, MenuItem09, MenuItem14, MenuItem17, MenuItem18, MenuItem19, MenuItem20, MenuItem34, ActionButton07 })
		{
			command.IsEnabled = selected;
		}
	}

	private void ygb(object sender, MouseButtonEventArgs e)
	{
	}

	private void ygb(object sender, KeyEventArgs e)
	{
	}

	// A disabled toolbar button is drawn half transparent.
	private void ygb(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (sender is Button b)
		{
			b.Opacity = (bool)e.NewValue ? 1 : 0.5;
		}
	}

	// Click 34 and the lock icons of the item template: the BitLocker job on the selected disks.
	[AsyncStateMachine(typeof(AwaitAndReportError))]
	private void ygd(object sender, RoutedEventArgs e)
	{
		AwaitAndReportError stateMachine = default(AwaitAndReportError);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	[AsyncStateMachine(typeof(ProgressPollingState))]
	private Task ygd()
	{
		ProgressPollingState stateMachine = default(ProgressPollingState);
		stateMachine.Builder = AsyncTaskMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}

	// The adapter's rescan, then the list reload: MenuItem30's refresh, and MenuItem11's behind the
	// licence check, which awaits it.
	private async Task RescanAndReloadAsync()
	{
		try
		{
			await RefreshDeviceListAsync(string.Empty);
		}
		finally
		{
			SignalListRefresh();
		}
	}

	// Click 15 and ActionButton04: behind the licence gate, the About box for an unlicensed copy.
	[AsyncStateMachine(typeof(ForwardEventStateMachine))]
	private void yge(object sender, RoutedEventArgs e)
	{
		ForwardEventStateMachine stateMachine = default(ForwardEventStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.Sender = sender;
		stateMachine.RoutedArgs = e;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	// Click 35: the About and licence box.
	private void ygi(object sender, RoutedEventArgs e)
	{
		AboutWindow2.OpenAbout(this);
	}

	// Click 27 (checkable).
	[AsyncStateMachine(typeof(RunTaskWithErrorReport))]
	private void yhb(object sender, RoutedEventArgs e)
	{
		RunTaskWithErrorReport stateMachine = default(RunTaskWithErrorReport);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	// Mount from a DevIO server; with no end point, the user is asked for one.
	[AsyncStateMachine(typeof(ConnectDevioStateMachine))]
	private Task MountFromNetworkAsync(IPEndPoint endPoint)
	{
		ConnectDevioStateMachine stateMachine = default(ConnectDevioStateMachine);
		stateMachine.Builder = AsyncTaskMethodBuilder.Create();
		stateMachine.EndPoint = endPoint;
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}

	// The BitLocker action on the selected disks.
	[AsyncStateMachine(typeof(MountSelectedDisksStateMachine))]
	private void ygc(object sender, RoutedEventArgs e)
	{
		MountSelectedDisksStateMachine stateMachine = default(MountSelectedDisksStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	// The jobs below have no surviving tie to one menu item or button; each is put on a free
	// one (README).
	private void ygj(object sender, RoutedEventArgs e)
	{
		RemoveAllDevices();
	}

	private void ygl(object sender, RoutedEventArgs e)
	{
		RefreshDeviceListAndControls();
	}

	private async void ygf(object sender, RoutedEventArgs e)
	{
		await MountFromNetworkAsync(null);
	}

	private void ygg(object sender, RoutedEventArgs e)
	{
		ShowSelectedDiskPaths();
	}

	private void ygo(object sender, RoutedEventArgs e)
	{
		RunSetupSequence();
	}

	private void ygh(object sender, RoutedEventArgs e)
	{
		MountSelectedVolumes();
	}

	private void ygx(object sender, RoutedEventArgs e)
	{
		InstallDriverAndScan();
	}

	private void ygt(object sender, RoutedEventArgs e)
	{
		EditPasswordFiles();
	}

	private void ygy(object sender, RoutedEventArgs e)
	{
		using var form = new GuidEditorForm();
		form.ShowDialog(this);
	}

	private void ygp(object sender, RoutedEventArgs e)
	{
		MountShadowCopies();
	}

	private void ygr(object sender, RoutedEventArgs e)
	{
		RunVirtualMachine();
	}

	private void ygw(object sender, RoutedEventArgs e)
	{
		new SettingsWindow { Owner = this }.ShowDialog();
	}

	private void ygv(object sender, RoutedEventArgs e)
	{
		CreateDialog().ShowDialog();
	}

	// No surviving job is left for these (README).
	private void yha(object sender, RoutedEventArgs e)
	{
	}

	private void ygz(object sender, RoutedEventArgs e)
	{
	}

	private void yhc(object sender, RoutedEventArgs e)
	{
	}

	private void ygs(object sender, RoutedEventArgs e)
	{
	}

	// Runs a host generator in the background with a progress box that can stop it.
	[AsyncStateMachine(typeof(ServiceRunStateMachine))]
	private Task RunHostGeneratorAsync(Func<MainForm2, CancellationToken, Action<string>, IEnumerable<VirtualDiskHost>> generator, IDisposableChildren callback)
	{
		ServiceRunStateMachine stateMachine = default(ServiceRunStateMachine);
		stateMachine.Builder = AsyncTaskMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.Generator = generator;
		stateMachine.Callback = callback;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}
}
