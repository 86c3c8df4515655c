using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Dialogs;
using LorreVan.Utils.ViewClass;
using DiscUtils.Iso9660;

namespace App.Dialogs;

public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, IComponentConnector, IStyleConnector
{
    [StructLayout(LayoutKind.Auto)]
    private partial struct ConfirmDialogState : IAsyncStateMachine
    {
        public int State;

        public AsyncTaskMethodBuilder Builder;

        public MainWindow Owner;

        private DialogOptions Options;

        private ConfirmOptions DialogContext;

        private TaskAwaiter Awaiter;

        private AsyncMessageBox MessageBox;

        private TaskAwaiter<string> PathAwaiter;

        private ValueTaskAwaiter<bool> ConfirmAwaiter;

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    [StructLayout(LayoutKind.Auto)]
    private partial struct ExportFileState : IAsyncStateMachine
    {
        public int State;

        public AsyncTaskMethodBuilder Builder;

        private PhysicalDiskClosure SaveContext;

        public MainWindow Owner;

        private string SavePath;

        private string ExportPath;

        private bool IncludeSlackRegions;

        private bool IncludeMetadata;

        private System.Windows.Forms.SaveFileDialog SaveDialog;

        private TaskAwaiter DialogAwaiter;

        private TaskAwaiter<(string[], bool, bool)> OptionsAwaiter;

        private AsyncMessageBox MessageBox;

        private int FileIndex;

        private IEnumerator<string> PathEnumerator;

        private ManagementObjectComponent CurrentImage;

        private TaskAwaiter<(uint, uint, uint, uint, uint, uint)> ExportAwaiter;

        private TaskAwaiter<int> CountAwaiter;

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Mounts one shadow-copy snapshot on a worker thread while pushing a status line to the
    /// progress form every 600 ms.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct SnapshotDeviceState : IAsyncStateMachine
    {
        public int State;

        public AsyncTaskMethodBuilder<string> Builder;

        public VSCMountItem MountItem;

        public MainForm2 Progress;

        public CancellationToken CancelToken;

        public string DevicePath;

        public VirtualDiskHost ImageOptions;

        public MainWindow Owner;

        private MountClosure Context;

        private Task WaitTask;

        private TaskAwaiter<Task> WaitAwaiter;

        /// <summary>
        /// All parameters are copied into one closure, because the worker delegate and the factory
        /// both read them from there.
        /// </summary>
        void IAsyncStateMachine.MoveNext()
        {
            int num = State;
            TaskAwaiter<Task> awaiter;
            string result;
            try
            {
                if (num != 0)
                {
                    Context = new MountClosure();
                    Context.mountItem = MountItem;
                    Context.session = Progress;
                    Context.cancellationToken = CancelToken;
                    Context.driveLetter = DevicePath;
                    Context.volume = ImageOptions;
                    Context.window = Owner;

                    // When OpenAsStream is set, the disk is opened by name through a factory that
                    // gets the requested FileAccess. Otherwise the snapshot device object is used
                    // directly.
                    if (Context.mountItem.OpenAsStream != null)
                    {
                        string devicePath = string.Concat(ResourceStrings.tds(114946912), Context.mountItem.SnapshotId.ToString(), ResourceStrings.tds(114946943));
                        // Both branches mount with read-only file-system access and the same
                        // slack-region callback.
                        Context.options = new DiskSourceOptions(new VirtualDiskFileInfo(devicePath, new Func<FileAccess, DiscUtils.VirtualDisk>(Context.yir)), null, BootDeviceEmulation.NoEmulation, DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem, Context.mountItem.GetSlackRegionsAsStream, null, Context.driveLetter);
                    }
                    else
                    {
                        // One of the two sources must be set. Reaching this throw means both were
                        // missing.
                        if (Context.mountItem.SnapshotDeviceObject == null)
                        {
                            throw new UnreachableException();
                        }
                        Context.options = new DiskSourceOptions(new VirtualDiskFileInfo(Context.mountItem.SnapshotDeviceObject, null), null, BootDeviceEmulation.NoEmulation, DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem, Context.mountItem.GetSlackRegionsAsStream, null, Context.driveLetter);
                    }

                    // imagePath is set before the worker starts, so the first status push never
                    // reads null.
                    Context.imagePath = string.Empty;
                    // If the token is already cancelled before the worker starts, the task ends
                    // cancelled and the GetResult below throws.
                    WaitTask = Task.Run(new Action(Context.yir), Context.cancellationToken);
                }

                while (true)
                {
                    if (num != 0)
                    {
                        Context.session.SetMessage(Context.imagePath);
                        // The delay uses CancellationToken.None and WhenAny never throws, so a
                        // worker failure can only surface at the GetResult after the loop.
                        awaiter = Task.WhenAny(Task.Delay(600, CancellationToken.None), WaitTask).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            num = State = 0;
                            WaitAwaiter = awaiter;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = WaitAwaiter;
                        WaitAwaiter = default;
                        num = State = -1;
                    }

                    awaiter.GetResult();
                    // The loop exits only when the worker task itself has finished, not merely
                    // when the delay elapsed.
                    if (WaitTask.IsCompleted)
                    {
                        break;
                    }
                }

                // Rethrows the worker's exception or cancellation into this method's task.
                WaitTask.GetAwaiter().GetResult();
                // Completes with null on success. The caller gets no path back from this method.
                result = null;
            }
            catch (Exception exception)
            {
                State = -2;
                // The closure and task are cleared on both exit paths so the finished machine
                // keeps no references to them.
                Context = null;
                WaitTask = null;
                Builder.SetException(exception);
                return;
            }

            State = -2;
            Context = null;
            WaitTask = null;
            Builder.SetResult(result);
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            Builder.SetStateMachine(stateMachine);
        }
    }

    private sealed partial class MountContext2
    {
        [StructLayout(LayoutKind.Auto)]
        internal partial struct ReportBuildStateMachine : IAsyncStateMachine
        {
            public int State;

            public AsyncTaskMethodBuilder<string> Builder;

            public MountContext2 Owner;

            private StringWriter Writer;

            private HtmlEncodedWriter Source;

            private ConfiguredTaskAwaitable.ConfiguredTaskAwaiter Awaiter;
        }
    }
}
