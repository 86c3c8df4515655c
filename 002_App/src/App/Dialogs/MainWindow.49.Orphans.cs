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
