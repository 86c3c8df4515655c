using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Ralverio.ImageMounter.Devio.Client;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{
	public MountOptionsWindow CreateDialog()
	{
		return new MountOptionsWindow
		{
			Owner = this
		};
	}

	public DiskAccessDialog CreateDiskAccessDialog()
	{
		return new DiskAccessDialog
		{
			Owner = this
		};
	}

	public DataGridBinder<T> CreateOwnedDialog<T>() where T : class
	{
		return new DataGridBinder<T>
		{
			Owner = this
		};
	}

	// Its state machine (ViewRefreshMachine) is lost and no surviving job fits it (README).
	private void OnOpenClickAsync(object sender, RoutedEventArgs e)
	{
	}

	private static Task RunStartupAsync()
	{
		return EnsureRegistryValuesLoadedAsync();
	}

	private void OpenMountPoint(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
	{
		Hyperlink hyperlink = e.Source as Hyperlink;
		if (hyperlink != null && hyperlink.DataContext is MountEntry entry)
		{
			string uri = entry.MountPoint;
			if (uri != null)
			{
				Process.Start(new ProcessStartInfo
				{
					UseShellExecute = true,
					FileName = uri
				});
			}
		}
	}

	[AsyncStateMachine(typeof(CopyTextStateMachine))]
	private void OnImageMouseDownAsync(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		CopyTextStateMachine stateMachine = default(CopyTextStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.ClickArgs = e;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	[AsyncStateMachine(typeof(RunItemsStateMachine))]
	private void OnMountCommandAsync(object sender, RoutedEventArgs e)
	{
		RunItemsStateMachine stateMachine = default(RunItemsStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	// MenuItem24: the selected disks are attached to the virtual machine picked from the host's.
	private async void OnDismountCommandAsync(object sender, RoutedEventArgs e)
	{
		try
		{
			var disks = GetSelectedDevices();
			var dialog = CreateOwnedDialog<LorreVan.Utils.ViewClass.VMItem>();
			dialog.SetItems(new SortableBindingList<LorreVan.Utils.ViewClass.VMItem>(await Task.Run(ListVirtualMachines)));

			if (dialog.ShowDialog() == true && dialog.GetSelectedItem() is { } machine)
			{
				await ProcessDisksAsync(machine, disks);
			}
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			SignalListRefresh();
		}
	}

	// Its state machine (bqc) is lost and no surviving job fits it (README).
	private void OnRefreshCommandAsync(object sender, RoutedEventArgs e)
	{
	}

	private void OnCommandInvoked(object sender)
	{
		SignalListRefresh();
	}

	[DebuggerHidden]
	private void HandleSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
	}

	private void OnRefreshRequested(object sender)
	{
		SignalListRefresh();
	}

	private void DispatchRefresh(object sender)
	{
		base.Dispatcher.InvokeAsync(SignalListRefresh);
	}

	private Task ShowDialogAsync(VirtualDiskHost host)
	{
		return DiskMountTasks.DetachVirtualDiskAsync(host, this);
	}

	[DebuggerHidden]
	private void HandleDrop(System.Windows.DragEventArgs e)
	{
		base.OnDrop(e);
	}

	private void OnLoadedRefresh(object sender, EventArgs e)
	{
		SignalListRefresh();
	}

	private void OnClosedRefresh(object sender, EventArgs e)
	{
		SignalListRefresh();
	}

	[StructLayout(LayoutKind.Auto)]
	private partial struct ConnectDevioStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public IPEndPoint EndPoint;

		public MainWindow Owner;

		private CancelClosure connectArgs;

		private DevioMountClosure mountResult;

		private DiskAccessWindow mountDialog;

		private CancellationTokenSource cancellation;

		private MainForm2 progress;

		private TaskAwaiter<DevioTcpStream> connectAwaiter;

		private TaskAwaiter runAwaiter;

		private TaskAwaiter<string> pathAwaiter;

		private ValueTaskAwaiter<bool> boolAwaiter;
	}
}
