/*
 * Runs several asynchronous MainWindow operations as resumable state machines. Each MoveNext reads
 * State and either starts from the top or resumes right after the await it left at, storing its
 * awaiter in a field before handing itself to Builder for the continuation. -2 marks completion
 * after SetResult or SetException. The connect routine reads or asks for a DevIO host and port,
 * connects over TCP behind a cancellable progress form, lets the user pick access mode and sector
 * size, optionally picks an overlay image path and installs a driver, then passes a host generator
 * to RunHostGeneratorAsync. The service-run routine runs mount-point assignment on the thread pool
 * while polling it to update a progress form; the other routines copy clicked text, forward an
 * event, and create devices for each selected item in turn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ralverio.ImageMounter.Devio;
using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.IO.Devices;
using LTRData.Extensions.Formatting;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
{
	private partial struct ConnectDevioStateMachine : IAsyncStateMachine
	{
		/// <summary>
		/// Resume codes: 0 awaits the TCP connect, 1 the final check on the thread pool, 2 the
		/// backup path, 3 the driver install and 4 the mount run; any other State starts from the
		/// top.
		/// </summary>
		void IAsyncStateMachine.MoveNext()
		{
			int port = default(int);
			int num3 = State;
			MainWindow mainWindow = Owner;
			try
			{
				// The unsigned cast turns -1 and every other negative value into a large number,
				// so this block only runs on a fresh start, creating the closure that the later
				// steps and the host generator share.
				if ((uint)num3 > 4u)
				{
					mountResult = new DevioMountClosure();
					mountResult.tcpStream = null;
				}
				try
				{
					TaskAwaiter<string> pathTask = default(TaskAwaiter<string>);
					bool pathPending = false;
					// Entered on a fresh start or when resuming the connect (0) or the final check
					// (1); resuming at 2 goes straight to reading the path result below.
					if ((uint)num3 > 4u || num3 <= 1)
					{
						if ((uint)num3 > 4u)
						{
							mountResult.imagePath = EndPoint?.ToString();
							mountResult.objectName = EndPoint?.Address.ToString();
							port = EndPoint?.Port ?? 0;
							// Without a usable EndPoint the user types the target. Example:
							// "nas:9100" has its last colon at index 3, so objectName is "nas" and
							// port is 9100; "nas" has no colon and gets port 9000. A leading colon
							// gives index 0, which is not above zero, so the whole text becomes
							// the host name. A non-numeric port or one above 65535 makes
							// ushort.Parse throw, and the catch below reports it.
							if (mountResult.imagePath == null || mountResult.objectName == null || port == 0)
							{
								mountResult.imagePath = Microsoft.VisualBasic.Interaction.InputBox("Enter hostname:port", "Select Linux device hosting DevIO Server (leave blank for localhost:9000)", string.Empty, -1, -1);
								// Blank input ends the operation quietly with a successful result
								// and no connection.
								if (string.IsNullOrWhiteSpace(mountResult.imagePath))
								{
									State = -2;
									mountResult = null;
									Builder.SetResult();
									return;
								}
								int num2 = mountResult.imagePath.LastIndexOf(':');
								if (num2 > 0)
								{
									port = ushort.Parse(mountResult.imagePath.AsSpan(num2 + 1), NumberStyles.Integer);
									mountResult.objectName = mountResult.imagePath.Substring(0, num2);
								}
								else
								{
									mountResult.objectName = mountResult.imagePath;
									port = 9000;
								}
							}
							mountResult.diskOptions = default(DiskInfo);
							cancellation = new CancellationTokenSource();
						}
						try
						{
							// Only created when not resuming the connect or the final check,
							// because the form must survive across those awaits.
							if ((uint)num3 > 1u)
							{
								progress = new MainForm2();
							}
							try
							{
								TaskAwaiter runTask;
								if (num3 != 1)
								{
									TaskAwaiter<DevioTcpStream> connectTask;
									if (num3 != 0)
									{
										connectArgs = new CancelClosure();
										connectArgs.waitClosure = mountResult;
										connectArgs.cancellationToken = cancellation.Token;
										progress.SetCaption("Connecting to " + connectArgs.waitClosure.objectName + " ...");
										progress.ShowProgress(mainWindow, cancellation);
										connectTask = DevioTcpStream.ConnectAsync(connectArgs.waitClosure.objectName, port, false, connectArgs.cancellationToken).GetAwaiter();
										if (!connectTask.IsCompleted)
										{
											// Suspending sets num3 to a resume code, so the
											// finally blocks below see a non-negative value and
											// keep the progress form and the token source alive.
											num3 = (State = 0);
											connectAwaiter = connectTask;
											Builder.AwaitUnsafeOnCompleted(ref connectTask, ref this);
											return;
										}
									}
									else
									{
										connectTask = connectAwaiter;
										connectAwaiter = default(TaskAwaiter<DevioTcpStream>);
										num3 = (State = -1);
									}
									DevioTcpStream result = connectTask.GetResult();
									connectArgs.waitClosure.tcpStream = result;
									progress.SetCaption("Waiting for final check ...");
									// Runs connectArgs.yli on the thread pool with the same token,
									// so cancelling from the progress form still applies while it
									// runs.
									runTask = Task.Run(connectArgs.yli, connectArgs.cancellationToken).GetAwaiter();
									if (!runTask.IsCompleted)
									{
										num3 = (State = 1);
										runAwaiter = runTask;
										Builder.AwaitUnsafeOnCompleted(ref runTask, ref this);
										return;
									}
								}
								else
								{
									runTask = runAwaiter;
									runAwaiter = default(TaskAwaiter);
									num3 = (State = -1);
								}
								runTask.GetResult();
								// A cancel that arrives after the check completes still aborts
								// here, before any dialog is shown.
								connectArgs.cancellationToken.ThrowIfCancellationRequested();
								connectArgs = null;
							}
							finally
							{
								// Disposal only happens when leaving for good (num3 negative),
								// whether normally or by exception, and never when suspending.
								if (num3 < 0 && progress != null)
								{
									((IDisposable)progress).Dispose();
								}
							}
							progress = null;
						}
						finally
						{
							if (num3 < 0 && cancellation != null)
							{
								((IDisposable)cancellation).Dispose();
							}
						}
						cancellation = null;
						mountResult.useCache = false;
						mountDialog = new DiskAccessWindow();
						List<VirtualDiskAccess> list = new List<VirtualDiskAccess>();
						// The offered modes depend on the server. With the keep-open flag the raw
						// modes appear, and a writable stream adds write-to-original. File-system
						// modes depend on diskOptions, which was reset to its default above.
						if (mountResult.tcpStream!.ProxyFlags.HasFlag(IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN))
						{
							list.Add(VirtualDiskAccess.ReadOnly);
							list.Add(VirtualDiskAccess.ReadWriteOverlay);
							if (mountResult.tcpStream!.CanWrite)
							{
								list.Add(VirtualDiskAccess.ReadWriteOriginal);
							}
						}
						if (mountResult.diskOptions.SupportsFileSystem())
						{
							list.Add(VirtualDiskAccess.ReadOnlyFileSystem);
							if (mountResult.tcpStream!.CanWrite)
							{
								list.Add(VirtualDiskAccess.ReadWriteFileSystem);
							}
						}
						mountDialog.ApplyAccessAvailability(list);
						// The preselected mode is the overlay for keep-open servers; otherwise it
						// is read-only file-system access.
						if (mountResult.tcpStream!.ProxyFlags.HasFlag(IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN))
						{
							mountDialog.SetSelectedAccess(VirtualDiskAccess.ReadWriteOverlay);
						}
						else
						{
							mountDialog.SetSelectedAccess(VirtualDiskAccess.ReadOnlyFileSystem);
						}
						// Sector size is the stream's required alignment when that is above 512,
						// otherwise 512; for example 4096 stays 4096, while 0 or 256 becomes 512.
						if (mountResult.tcpStream!.RequiredAlignment > 512)
						{
							mountDialog.SetSizeValue((uint)mountResult.tcpStream!.RequiredAlignment);
						}
						else
						{
							mountDialog.SetSizeValue(512u);
						}
						mountDialog.SetWriteAccessEnabled(mountResult.diskOptions.IsWritable());
						mountDialog.SetReadOnlyAccessEnabled(false);
						bool? flag = mountDialog.ShowDialog();
						// A dialog closed without confirming (false or null) releases the
						// connection and finishes without error.
						if (flag != true)
						{
							mountResult.tcpStream!.Dispose();
							State = -2;
							mountResult = null;
							Builder.SetResult();
							return;
						}
						mountResult.useCache = mountDialog.GetWriteOnlyCheckBoxChecked();
						mountResult.isVerified = mountDialog.GetWholeDiskOptionChecked();
						mountResult.diskAccess = mountDialog.GetSelectedAccess();
						mountResult.driveLetter = null;
						// Overlay mode needs a place to keep the differences. The read-only
						// checkbox selects the "<RAM>" marker; otherwise a file name is proposed
						// from imagePath and confirmed by the user.
						if (mountResult.diskAccess == VirtualDiskAccess.ReadWriteOverlay)
						{
							if (mountDialog.GetReadOnlyCheckBoxChecked())
							{
								mountResult.driveLetter = "<RAM>";
							}
							else
							{
								// Example: "nas:9100" becomes "nas_9100" because ':' is an invalid
								// file-name character. Spaces then become underscores, outer
								// underscores are trimmed and ".img" is appended, giving
								// "nas_9100.img".
								mountResult.driveLetter = mountResult.imagePath;
								char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
								foreach (char oldChar in invalidFileNameChars)
								{
									mountResult.driveLetter = mountResult.driveLetter.Replace(oldChar, '_');
								}
								mountResult.driveLetter = $"{mountResult.driveLetter.Replace(' ', '_').AsSpan().Trim('_')}.img";
								// PromptForPath may replace the proposal by reference before
								// BackupFileAsync receives it; the awaited result becomes the
								// final path.
								DiskImageTasks.PromptForPath(mainWindow, ref mountResult.driveLetter);
								pathTask = DiskImageTasks.BackupFileAsync(mainWindow, mountResult.driveLetter).GetAwaiter();
								if (!pathTask.IsCompleted)
								{
									num3 = (State = 2);
									pathAwaiter = pathTask;
									Builder.AwaitUnsafeOnCompleted(ref pathTask, ref this);
									return;
								}
								// Set when the backup task finished synchronously, so its result
								// is read below just as after a resume at 2.
								pathPending = true;
							}
						}
					}
					else if (num3 == 2)
					{
						pathTask = pathAwaiter;
						pathAwaiter = default(TaskAwaiter<string>);
						num3 = (State = -1);
						pathPending = true;
					}
					if (pathPending)
					{
						string obj2 = pathTask.GetResult();
						mountResult.driveLetter = obj2;
					}
					// A null path from the backup step counts as a user cancel: the connection is
					// closed and the operation ends quietly. Resumes at 3 and 4 skip this check
					// because num3 is not negative then.
					if (num3 < 0 && mountResult.diskAccess == VirtualDiskAccess.ReadWriteOverlay && mountResult.driveLetter == null)
					{
						mountResult.tcpStream!.Dispose();
						State = -2;
						mountResult = null;
						Builder.SetResult();
						return;
					}
					// flag2 first marks a file-system mode and is then overwritten with the
					// negated install result, so true means the driver step did not succeed and
					// the mount is abandoned with an error.
					bool flag2 = false;
					ValueTaskAwaiter<bool> confirmTask;
					if (num3 < 0)
					{
						VirtualDiskAccess access = mountResult.diskAccess;
						flag2 = access == VirtualDiskAccess.ReadOnlyFileSystem || access == VirtualDiskAccess.ReadWriteFileSystem;
						if (flag2)
						{
							// The ExtractDriverAsync delegate is created once and kept in
							// DelegateCache.getTokenFunc for later calls.
							confirmTask = DiskImageTasks.InstallDriver(mainWindow, DelegateCache.getTokenFunc ?? (DelegateCache.getTokenFunc = new Func<CancellationToken, Task<string>>(MainWindow.ExtractDriverAsync)), CancellationToken.None).GetAwaiter();
							if (!confirmTask.IsCompleted)
							{
								num3 = (State = 3);
								boolAwaiter = confirmTask;
								Builder.AwaitUnsafeOnCompleted(ref confirmTask, ref this);
								return;
							}
							flag2 = !confirmTask.GetResult();
						}
					}
					else if (num3 == 3)
					{
						confirmTask = boolAwaiter;
						boolAwaiter = default(ValueTaskAwaiter<bool>);
						num3 = (State = -1);
						flag2 = !confirmTask.GetResult();
					}
					if (flag2)
					{
						// This is not a cancellation exception, so the catch below shows it to the
						// user.
						throw new InvalidOperationException("You have selected to cancel operation");
					}
					TaskAwaiter mountTask;
					if (num3 != 4)
					{
						// Dialog values are copied into the closure before mountResult.yqn is
						// passed as the generator, with no callback.
						mountResult.sectorSize = mountDialog.GetSizeValue();
						mountResult.isReadOnly = mountDialog.GetRememberSettings();
						mountResult.isRemovable = mountDialog.GetStartupMountChecked();
						mountTask = mainWindow.RunHostGeneratorAsync(new Func<MainForm2, CancellationToken, Action<string>, IEnumerable<VirtualDiskHost>>(mountResult.yqn), null).GetAwaiter();
						if (!mountTask.IsCompleted)
						{
							num3 = (State = 4);
							// runAwaiter serves both state 1 and state 4, since both await a plain
							// Task.
							runAwaiter = mountTask;
							Builder.AwaitUnsafeOnCompleted(ref mountTask, ref this);
							return;
						}
					}
					else
					{
						mountTask = runAwaiter;
						runAwaiter = default(TaskAwaiter);
						num3 = (State = -1);
					}
					mountTask.GetResult();
					mountDialog = null;
				}
				catch (Exception ex)
				{
					// Any failure in the steps above closes the connection if one was made.
					// Cancellations found anywhere in the exception chain stay silent, everything
					// else is shown, and the operation still completes normally.
					DevioMountClosure obj14 = mountResult;
					if (obj14 != null)
					{
						obj14.tcpStream?.Dispose();
					}
					if (!ex.Enumerate().OfType<OperationCanceledException>().Any() && !ex.Enumerate().OfType<TaskCanceledException>().Any())
					{
						MessageBox.Show(mainWindow, ExceptionFormatter.Format(ex), "Windows Mounter Service", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
			}
			catch (Exception exception)
			{
				// Only exceptions thrown by the error handling itself reach this point and fault
				// the builder.
				State = -2;
				mountResult = null;
				Builder.SetException(exception);
				return;
			}
			State = -2;
			mountResult = null;
			Builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}

	/// <summary>
	/// On a click, highlights the source TextBlock in cyan, copies its text to the clipboard and
	/// removes the highlight after 300 ms; clicks on anything other than a TextBlock do nothing.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct CopyTextStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncVoidMethodBuilder Builder;

		public MouseButtonEventArgs ClickArgs;

		/// <summary>
		/// Kept in a field so the highlight can be removed after resuming; cleared on completion.
		/// </summary>
		private TextBlock textBlock;

		private TaskAwaiter delayAwaiter;

		void IAsyncStateMachine.MoveNext()
		{
			int num = State;
			try
			{
				TaskAwaiter awaiter;
				if (num != 0)
				{
					object? source = ClickArgs.Source;
					textBlock = source as TextBlock;
					if (textBlock != null)
					{
						textBlock.Background = Brushes.Cyan;
						Clipboard.Clear();
						Clipboard.SetText(textBlock.Text);
						// Resuming at State 0 after the delay sets Background back to null,
						// removing the cyan brush.
						awaiter = Task.Delay(300).GetAwaiter();
						if (!awaiter.IsCompleted)
						{
							num = (State = 0);
							delayAwaiter = awaiter;
							Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
							return;
						}
						awaiter.GetResult();
						textBlock.Background = null;
					}
				}
				else
				{
					awaiter = delayAwaiter;
					delayAwaiter = default(TaskAwaiter);
					num = (State = -1);
					awaiter.GetResult();
					textBlock.Background = null;
				}
			}
			catch (Exception exception)
			{
				State = -2;
				textBlock = null;
				// An AsyncVoidMethodBuilder has no task to observe, so SetException passes the
				// exception to the captured synchronization context if there is one.
				Builder.SetException(exception);
				return;
			}
			State = -2;
			textBlock = null;
			Builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}

	/// <summary>
	/// When AppEnvironment.aeri is set, awaits mainWindow.yge(); otherwise calls mainWindow.ygi
	/// synchronously with the original sender and arguments.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct ForwardEventStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncVoidMethodBuilder Builder;

		public MainWindow Owner;

		/// <summary>
		/// Sender and RoutedArgs are only used on the synchronous branch.
		/// </summary>
		public object? Sender;

		public RoutedEventArgs RoutedArgs;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			int num = State;
			MainWindow mainWindow = Owner;
			try
			{
				TaskAwaiter awaiter;
				if (num != 0)
				{
					if (AppEnvironment.aeri)
					{
						awaiter = mainWindow.yge().GetAwaiter();
						if (!awaiter.IsCompleted)
						{
							num = (State = 0);
							this.awaiter = awaiter;
							Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
							return;
						}
						awaiter.GetResult();
					}
					else
					{
						mainWindow.ygi(Sender, RoutedArgs);
					}
				}
				else
				{
					awaiter = this.awaiter;
					this.awaiter = default(TaskAwaiter);
					num = (State = -1);
					awaiter.GetResult();
				}
			}
			catch (Exception exception)
			{
				State = -2;
				Builder.SetException(exception);
				return;
			}
			State = -2;
			Builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}

	/// <summary>
	/// Creates devices for each selected item one after another, keeping a "Creating device ..."
	/// box open until all are done or one fails, then signals a list refresh.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct RunItemsStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncVoidMethodBuilder Builder;

		public MainWindow Owner;

		private AsyncMessageBox messageBox;

		/// <summary>
		/// tasks and index live in fields so that the loop can continue at the next item after each
		/// await.
		/// </summary>
		private MountedDiskStateView[] tasks;

		private int index;

		private TaskAwaiter<(string[], bool, bool)> awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			int num = State;
			MainWindow mainWindow = Owner;
			try
			{
				try
				{
					try
					{
						if (num != 0)
						{
							messageBox = new AsyncMessageBox(mainWindow, "Creating device ...");
						}
						try
						{
							TaskAwaiter<(string[], bool, bool)> taskAwaiter;
							if (num != 0)
							{
								// The selection is taken once at the start. An empty selection
								// skips the loop, so the routine only closes the box and
								// refreshes.
								tasks = mainWindow.GetSelectedDevices();
								index = 0;
							}
							else
							{
								taskAwaiter = awaiter;
								awaiter = default(TaskAwaiter<(string[], bool, bool)>);
								num = (State = -1);
								taskAwaiter.GetResult();
								// Resuming at 0 completes the awaited item and moves on to the
								// next, matching the increment after a synchronous completion
								// below.
								index++;
							}
							while (index < tasks.Length)
							{
								// A new DiskHolder4 per item gives each thread-pool call its own
								// disk. The returned tuple is awaited only for completion and
								// errors; its values are not used.
								DiskHolder4 diskHolder = new DiskHolder4();
								diskHolder.disk = tasks[index];
								taskAwaiter = Task.Run(new Func<Task<(string[], bool, bool)>>(diskHolder.zsw)).GetAwaiter();
								if (!taskAwaiter.IsCompleted)
								{
									num = (State = 0);
									awaiter = taskAwaiter;
									Builder.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
									return;
								}
								taskAwaiter.GetResult();
								index++;
							}
							tasks = null;
						}
						finally
						{
							// Skipped while suspended (num is 0), so the box stays open between
							// items.
							if (num < 0 && messageBox != null)
							{
								((IDisposable)messageBox).Dispose();
							}
						}
						messageBox = null;
					}
					catch (Exception ex)
					{
						// The first failure stops the remaining items; it is logged and shown as a
						// warning.
						string text = "Create device failed.\n\n" + ExceptionFormatter.Format(ex);
						DiskMountTasks.WriteLog(text);
						MessageBox.Show(mainWindow, text, "Windows Mounter Service", MessageBoxButton.OK, MessageBoxImage.Warning);
					}
				}
				finally
				{
					// The refresh runs once at the end, after success or after the error message,
					// but not on suspension.
					if (num < 0)
					{
						mainWindow.SignalListRefresh();
					}
				}
			}
			catch (Exception exception)
			{
				State = -2;
				Builder.SetException(exception);
				return;
			}
			State = -2;
			Builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}

	/// <summary>
	/// Runs mount-point assignment for Generator on the thread pool behind a cancellable progress
	/// form and polls it until it ends. It reports unexpected failures and returns a Task that
	/// completes after cleanup and a list refresh.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct ServiceRunStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public MainWindow Owner;

		public Func<MainForm2, CancellationToken, Action<string>, IEnumerable<VirtualDiskHost>> Generator;

		public IDisposableChildren? Callback;

		private MountPointAssigner runContext;

		/// <summary>
		/// session carries the window, generator, callback, progress form and token source to the
		/// worker and to the shutdown handler.
		/// </summary>
		private MountWorkClosure session;

		private RegisteredEventHandler registration;

		private Task workTask;

		private TaskAwaiter<Task> whenAnyAwaiter;

		void IAsyncStateMachine.MoveNext()
		{
			int num = State;
			MainWindow mainWindow = Owner;
			try
			{
				if (num != 0)
				{
					session = new MountWorkClosure();
					session.window = Owner;
					session.enumerateFunc = Generator;
					session.progressClosure = Callback;
					session.session = new MainForm2();
				}
				try
				{
					if (num != 0)
					{
						session.cancellationSource = new CancellationTokenSource();
					}
					try
					{
						if (num != 0)
						{
							// Ties session.znu to the shutdown event for as long as the work runs;
							// this registration is the first thing disposed during cleanup.
							registration = new RegisteredEventHandler(DiskMountTasks.GetShutdownEvent(), session.znu);
						}
						try
						{
							if (num != 0)
							{
								runContext = new MountPointAssigner();
								runContext.Settings = session;
								runContext.CancelToken = runContext.Settings.cancellationSource.Token;
								runContext.Settings.session.ShowProgress(mainWindow, runContext.Settings.cancellationSource);
								// Path starts empty, so the first poll shows an empty message.
								runContext.Path = string.Empty;
							}
							try
							{
								if (num != 0)
								{
									// If the token is already cancelled, Task.Run never starts the
									// work and the task ends cancelled, which the catch below
									// treats as silent.
									workTask = Task.Run(new Func<Task>(runContext.AssignMountPointsAsync), runContext.CancelToken);
								}
								while (true)
								{
									TaskAwaiter<Task> awaiter;
									if (num == 0)
									{
										awaiter = whenAnyAwaiter;
										whenAnyAwaiter = default(TaskAwaiter<Task>);
										num = (State = -1);
									}
									else
									{
										if (runContext.CancelToken.IsCancellationRequested)
										{
											runContext.Path = "Stop requested.";
										}
										runContext.Settings.session.SetMessage(runContext.Path);
										// Each round waits for 800 ms or for the work to finish,
										// whichever comes first. Work lasting 2 s therefore gets
										// three rounds, each updating the message, and a cancel
										// request replaces the message with "Stop requested.".
										awaiter = Task.WhenAny(Task.Delay(800), workTask).GetAwaiter();
										if (!awaiter.IsCompleted)
										{
											num = (State = 0);
											whenAnyAwaiter = awaiter;
											Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
											return;
										}
									}
									awaiter.GetResult();
									if (workTask.IsCompleted)
									{
										break;
									}
								}
								// The loop only watches for completion; this call rethrows the
								// worker's own exception or cancellation.
								workTask.GetAwaiter().GetResult();
								workTask = null;
							}
							catch (Exception ex)
							{
								// Errors stay silent once a stop was requested or when any
								// exception in the chain is a cancellation; otherwise they are
								// logged and shown.
								if (!runContext.CancelToken.IsCancellationRequested && !ex.Enumerate().OfType<OperationCanceledException>().Any())
								{
									string value = ExceptionFormatter.Format(ex);
									DiskMountTasks.WriteLog(value);
									MessageBox.Show(mainWindow, value, "Windows Mounter Service", MessageBoxButton.OK, MessageBoxImage.Hand);
								}
							}
							runContext = null;
						}
						finally
						{
							// Cleanup runs innermost first: the shutdown registration, then the
							// token source, then the progress form, each only when not suspended.
							if (num < 0 && registration != null)
							{
								((IDisposable)registration).Dispose();
							}
						}
						registration = null;
					}
					finally
					{
						if (num < 0 && session.cancellationSource != null)
						{
							((IDisposable)session.cancellationSource).Dispose();
						}
					}
				}
				finally
				{
					if (num < 0 && session.session != null)
					{
						((IDisposable)session.session).Dispose();
					}
				}
				// Reached after success or after a reported failure, because the catch above
				// handles errors from the work.
				mainWindow.SignalListRefresh();
			}
			catch (Exception exception)
			{
				State = -2;
				session = null;
				Builder.SetException(exception);
				return;
			}
			State = -2;
			session = null;
			Builder.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}
}
