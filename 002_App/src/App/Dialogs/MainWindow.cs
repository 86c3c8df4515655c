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

	public DataGridBinder<T> CreateOwnedDialog<T>() where T : class
	{
		return new DataGridBinder<T>
		{
			Owner = this
		};
	}

	[AsyncStateMachine(typeof(ViewRefreshMachine))]
	private void OnOpenClickAsync(object sender, RoutedEventArgs e)
	{
		ViewRefreshMachine stateMachine = default(ViewRefreshMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	[AsyncStateMachine(typeof(MessageBoxFlow))]
	private static Task RunStartupAsync()
	{
		MessageBoxFlow stateMachine = default(MessageBoxFlow);
		stateMachine.builder = AsyncTaskMethodBuilder.Create();
		stateMachine.state = -1;
		stateMachine.builder.Start(ref stateMachine);
		return stateMachine.builder.Task;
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

	[AsyncStateMachine(typeof(MountVolumesState))]
	private void OnMountCommandAsync(object sender, RoutedEventArgs e)
	{
		MountVolumesState stateMachine = default(MountVolumesState);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	[AsyncStateMachine(typeof(AttachDiskStateMachine))]
	private void OnDismountCommandAsync(object sender, RoutedEventArgs e)
	{
		AttachDiskStateMachine stateMachine = default(AttachDiskStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	[AsyncStateMachine(typeof(bqc))]
	private void OnRefreshCommandAsync(object sender, RoutedEventArgs e)
	{
		bqc stateMachine = default(bqc);
		stateMachine.zso = AsyncVoidMethodBuilder.Create();
		stateMachine.zsp = this;
		stateMachine.zsn = -1;
		stateMachine.zso.Start(ref stateMachine);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
	public void InitializeComponent()
	{
		if (!isInitialized)
		{
			isInitialized = true;
			Application.LoadComponent(this, new Uri(ResourceStrings.tds(114938474), UriKind.Relative));
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			MenuItem01 = (MenuItem)target;
			MenuItem01.Click += ygb;
			break;
		case 2:
			MenuItem02 = (MenuItem)target;
			MenuItem02.Click += ygc;
			break;
		case 3:
			MenuItem03 = (MenuItem)target;
			MenuItem03.Click += ygj;
			break;
		case 4:
			MenuItem04 = (MenuItem)target;
			MenuItem04.Click += ygo;
			break;
		case 5:
			MenuItem05 = (MenuItem)target;
			MenuItem05.Click += ygq;
			break;
		case 6:
			MenuItem06 = (MenuItem)target;
			MenuItem06.Click += ygf;
			break;
		case 7:
			MenuItem07 = (MenuItem)target;
			MenuItem07.Click += ygg;
			break;
		case 8:
			MenuItem08 = (MenuItem)target;
			break;
		case 9:
			MenuItem09 = (MenuItem)target;
			MenuItem09.Click += ygh;
			break;
		case 10:
			MenuItem10 = (MenuItem)target;
			MenuItem10.Click += ygx;
			break;
		case 11:
			MenuItem11 = (MenuItem)target;
			MenuItem11.Click += ygm;
			break;
		case 12:
			MenuItem12 = (MenuItem)target;
			MenuItem12.Click += ygu;
			break;
		case 13:
			MenuItem13 = (MenuItem)target;
			MenuItem13.Click += ygt;
			break;
		case 14:
			MenuItem14 = (MenuItem)target;
			MenuItem14.Click += ygq;
			break;
		case 15:
			MenuItem15 = (MenuItem)target;
			MenuItem15.Click += yge;
			break;
		case 16:
			yes = (MenuItem)target;
			yes.Click += yha;
			break;
		case 17:
			MenuItem17 = (MenuItem)target;
			MenuItem17.Click += OnMountCommandAsync;
			break;
		case 18:
			MenuItem18 = (MenuItem)target;
			MenuItem18.Click += ygn;
			break;
		case 19:
			MenuItem19 = (MenuItem)target;
			MenuItem19.Click += ygn;
			break;
		case 20:
			MenuItem20 = (MenuItem)target;
			MenuItem20.Click += ygn;
			break;
		case 21:
			MenuItem21 = (MenuItem)target;
			MenuItem21.Click += ygy;
			break;
		case 22:
			MenuItem22 = (MenuItem)target;
			MenuItem22.Click += ygp;
			break;
		case 23:
			MenuItem23 = (MenuItem)target;
			MenuItem23.Click += ygr;
			break;
		case 24:
			MenuItem24 = (MenuItem)target;
			MenuItem24.Click += OnDismountCommandAsync;
			break;
		case 25:
			MenuItem25 = (MenuItem)target;
			MenuItem25.Click += ygz;
			break;
		case 26:
			MenuItem26 = (MenuItem)target;
			MenuItem26.Click += OnRefreshCommandAsync;
			break;
		case 27:
			MenuItem27 = (MenuItem)target;
			MenuItem27.Click += yhb;
			break;
		case 28:
			MenuItem28 = (MenuItem)target;
			MenuItem28.Click += ygk;
			break;
		case 29:
			MenuItem29 = (MenuItem)target;
			MenuItem29.Click += ygw;
			break;
		case 30:
			MenuItem30 = (MenuItem)target;
			MenuItem30.Click += ygl;
			break;
		case 31:
			MenuItem31 = (MenuItem)target;
			MenuItem31.Click += ygv;
			break;
		case 32:
			MenuItem32 = (MenuItem)target;
			MenuItem32.Click += yhc;
			break;
		case 33:
			MenuItem33 = (MenuItem)target;
			MenuItem33.Click += OnOpenClickAsync;
			break;
		case 34:
			MenuItem34 = (MenuItem)target;
			MenuItem34.Click += ygd;
			break;
		case 35:
			MenuItem35 = (MenuItem)target;
			MenuItem35.Click += ygi;
			break;
		case 36:
			MountedImagesList = (ListBox)target;
			MountedImagesList.SelectionChanged += ygb;
			MountedImagesList.MouseDoubleClick += ygb;
			MountedImagesList.KeyDown += ygb;
			break;
		case 44:
			StatusBar = (System.Windows.Controls.Primitives.StatusBar)target;
			break;
		case 45:
			StatusText = (TextBlock)target;
			break;
		case 46:
			ProgressBar = (ProgressBar)target;
			break;
		case 47:
			ToolBarOverflow = (System.Windows.Controls.Primitives.ToolBarOverflowPanel)target;
			break;
		case 48:
			ActionButton01 = (Button)target;
			ActionButton01.Click += ygb;
			ActionButton01.IsEnabledChanged += ygb;
			break;
		case 49:
			ActionButton02 = (Button)target;
			ActionButton02.IsEnabledChanged += ygb;
			ActionButton02.Click += ygj;
			break;
		case 50:
			ActionButton03 = (Button)target;
			ActionButton03.IsEnabledChanged += ygb;
			ActionButton03.Click += ygl;
			break;
		case 51:
			ActionButton04 = (Button)target;
			ActionButton04.IsEnabledChanged += ygb;
			ActionButton04.Click += yge;
			break;
		case 52:
			ActionButton05 = (Button)target;
			ActionButton05.IsEnabledChanged += ygb;
			ActionButton05.Click += ygk;
			break;
		case 53:
			DetailsText = (TextBlock)target;
			break;
		case 54:
			ActionButton06 = (Button)target;
			ActionButton06.IsEnabledChanged += ygb;
			ActionButton06.Click += ygf;
			break;
		case 55:
			ActionButton07 = (Button)target;
			ActionButton07.IsEnabledChanged += ygb;
			ActionButton07.Click += ygg;
			break;
		case 56:
			ActionButton08 = (Button)target;
			ActionButton08.Click += ygs;
			break;
		case 57:
			((System.Windows.Controls.Image)target).MouseLeftButtonDown += ygc;
			break;
		default:
			isInitialized = true;
			break;
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 37:
			((System.Windows.Controls.Image)target).MouseDown += ygd;
			break;
		case 38:
			((System.Windows.Controls.Image)target).MouseDown += ygd;
			break;
		case 39:
			((Hyperlink)target).RequestNavigate += OpenMountPoint;
			break;
		case 40:
			((TextBlock)target).MouseRightButtonDown += OnImageMouseDownAsync;
			break;
		case 41:
			((TextBlock)target).MouseRightButtonDown += OnImageMouseDownAsync;
			break;
		case 42:
			((TextBlock)target).MouseRightButtonDown += OnImageMouseDownAsync;
			break;
		case 43:
			((TextBlock)target).MouseRightButtonDown += OnImageMouseDownAsync;
			break;
		}
	}

	private void OnCommandInvoked(object sender)
	{
		ygm();
	}

	[DebuggerHidden]
	private void HandleSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
	}

	private void OnRefreshRequested(object sender)
	{
		ygm();
	}

	private void DispatchRefresh(object sender)
	{
		base.Dispatcher.InvokeAsync((Action)ygj);
	}

	private Task ShowDialogAsync(VirtualDiskHost host)
	{
		return DiskMountTasks.lhx(this, host);
	}

	[DebuggerHidden]
	private void HandleDrop(System.Windows.DragEventArgs e)
	{
		base.OnDrop(e);
	}

	private void OnLoadedRefresh(object sender, EventArgs e)
	{
		ygm();
	}

	private void OnClosedRefresh(object sender, EventArgs e)
	{
		ygm();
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
