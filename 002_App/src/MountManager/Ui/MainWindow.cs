/*
 * Holds the main window's shared state (a cancellation source, busy and closing flags, a
 * thread-safe queue of VirtualDiskHost items, a wait handle, a volatile refresh flag and a
 * background task) and exposes the native window handle, so the window satisfies both the WinForms
 * and the WPF IWin32Window interface.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {
        private static readonly string baseDirectory;
        private static readonly string productTitle;
        private readonly Guid instanceId;
        private readonly CancellationTokenSource cancellationSource;
        private bool isBusy;
        private bool isClosing;
        /// <summary>
        /// ConcurrentQueue lets items be enqueued and dequeued from different threads without an
        /// external lock.
        /// </summary>
        private readonly ConcurrentQueue<VirtualDiskHost> pendingItems;
        private EventWaitHandle refreshEvent;
        /// <summary>
        /// Volatile makes each read see the latest write from any thread; byte is one of the types
        /// volatile allows.
        /// </summary>
        private volatile byte refreshState;
        private Task backgroundTask;
        private readonly List<UIElement> uiGroup01;
        private readonly List<UIElement> uiGroup02;
        private readonly List<UIElement> uiGroup03;
        private readonly List<UIElement> uiGroup04;
        private readonly List<UIElement> uiGroup05;
        private readonly List<UIElement> uiGroup06;
        private readonly List<UIElement> uiGroup07;
        private readonly List<UIElement> uiGroup08;
        private readonly List<UIElement> uiGroup09;
        private readonly List<UIElement> uiGroup10;
        private readonly List<UIElement> uiGroup11;
        private readonly List<UIElement> uiGroup12;
        private readonly List<UIElement> uiGroup13;
        private readonly List<UIElement> uiGroup14;
        private readonly List<UIElement> uiGroup15;
        private readonly List<UIElement> uiGroup16;
        private readonly List<UIElement> uiGroup17;
        private readonly string startupArgument;
        public static readonly Guid RamDiskProviderId;
        public static readonly Guid VirtualDiskProviderId;
        private static readonly char[] separatorChars;

        /// <summary>
        /// This one property satisfies both IWin32Window interfaces, since each requires an IntPtr
        /// Handle. A new WindowInteropHelper is built on every read, and it returns zero until the
        /// window's native source exists, for example before the window is first shown.
        /// </summary>
        public nint Handle => new System.Windows.Interop.WindowInteropHelper(this).Handle;
    }
}
