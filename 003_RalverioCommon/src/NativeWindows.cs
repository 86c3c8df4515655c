/*
 * Wraps user32 and shell32 calls for working with windows. The NativeWindows helpers let a bare
 * enumerator be used in foreach, close a form from any thread, open the UIPI message filter for
 * drag-and-drop and copy-data messages, and dismiss a splash window whose handle is read from an
 * environment variable. WindowEnumerator reads window titles and class names into fixed
 * 260-character buffers. It walks windows either lazily, through a thread-pool worker feeding a
 * one-slot blocking collection, or eagerly with filter callbacks. The structs use sequential
 * layout so SafeNativeMethods can pass them by reference, and their constructors stamp the size
 * field that the native calls read.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace Ralverio.Common
{
    public static partial class NativeWindows
    {
        /// <summary>
        /// Lets a bare enumerator be used with foreach or LINQ. The returned sequence hands out the
        /// same enumerator every time, so it can be walked only once, and a second walk continues
        /// from wherever the first stopped.
        /// </summary>
        public static IEnumerable AsEnumerable(this IEnumerator enumerator)
        {
            return new EnumeratorWrapper(enumerator);
        }

        private class EnumeratorWrapper : IEnumerable
        {
            private readonly IEnumerator _enumerator;

            public EnumeratorWrapper(IEnumerator enumerator)
            {
                _enumerator = enumerator;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _enumerator;
            }
        }

        public static IEnumerable<T> AsEnumerable<T>(this IEnumerator<T> enumerator)
        {
            return new EnumeratorWrapper<T>(enumerator);
        }

        private partial class EnumeratorWrapper<T> : EnumeratorWrapper, IEnumerable<T>
        {
            /// <summary>
            /// Holds the same object as the base field, typed as IEnumerator&lt;T&gt; so the
            /// generic GetEnumerator needs no cast.
            /// </summary>
            private readonly IEnumerator<T> _enumerator;

            public EnumeratorWrapper(IEnumerator<T> enumerator)
                : base(enumerator)
            {
                _enumerator = enumerator;
            }

            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                return _enumerator;
            }
        }

        public static void InvokeClose(this Form form)
        {
            InvokeClose(form, DialogResult.OK);
        }

        /// <summary>
        /// Sets the dialog result and disposes the form on its own UI thread, marshalling through
        /// Invoke when called from another thread. Null, disposed or handle-less forms are ignored,
        /// and every exception is swallowed, so this method never throws to its caller.
        /// </summary>
        public static void InvokeClose(this Form form, DialogResult result)
        {
            try
            {
                if (form == null || form.IsDisposed)
                    return;
                if (!form.IsHandleCreated)
                    return;

                // On the owning thread the form can be closed directly, without queueing a
                // delegate.
                if (!form.InvokeRequired)
                {
                    form.DialogResult = result;
                    form.Dispose();
                    return;
                }

                form.Invoke(new Action(() =>
                    {
                        try
                        {
                            // Checked again inside the delegate because the form may have been
                            // disposed between the outer check and the moment the UI thread runs
                            // this.
                            if (form.IsDisposed)
                                return;
                            if (!form.IsHandleCreated)
                                return;
                            form.DialogResult = result;
                            form.Dispose();
                        }
                        catch
                        {
                        }
                    }));
            }
            catch { }
        }

        /// <summary>
        /// A zero handle adds the three messages to the process-wide filter through
        /// ChangeWindowMessageFilter; any other handle allows them for that window only, through
        /// the Ex variant. Returns true only if all three calls succeed, because &amp;&amp; stops
        /// at the first failure and leaves the later messages unchanged.
        /// </summary>
        public static bool AllowDragDrop(IntPtr window)
        {
            if (window == IntPtr.Zero)
            {
                return
                    SafeNativeMethods.ChangeWindowMessageFilter(WindowMessage.WM_DROPFILES, WindowMessageFilterFlag.Add)
                    && SafeNativeMethods.ChangeWindowMessageFilter(WindowMessage.WM_COPYDATA, WindowMessageFilterFlag.Add)
                    && SafeNativeMethods.ChangeWindowMessageFilter(WindowMessage.WM_COPYGLOBALDATA, WindowMessageFilterFlag.Add);
            }

            // The constructor stamps the size field the Ex call requires; the same instance is
            // passed to all three calls.
            var changeFilterStruct = new CHANGEFILTERSTRUCT();
            return
                SafeNativeMethods.ChangeWindowMessageFilterEx(window, WindowMessage.WM_DROPFILES, WindowMessageFilterAction.Allow, ref changeFilterStruct)
                && SafeNativeMethods.ChangeWindowMessageFilterEx(window, WindowMessage.WM_COPYDATA, WindowMessageFilterAction.Allow, ref changeFilterStruct)
                && SafeNativeMethods.ChangeWindowMessageFilterEx(window, WindowMessage.WM_COPYGLOBALDATA, WindowMessageFilterAction.Allow, ref changeFilterStruct);
        }

        /// <summary>
        /// Parses a window handle as a decimal integer from the environment variable and clears the
        /// variable so a later call finds nothing. It then optionally brings the given window to
        /// the foreground and posts WM_DESTROY to the splash handle. A missing or unparseable value
        /// returns without further action, and the finally clears the variable on every path.
        /// </summary>
        public static void CloseSplashScreen(IntPtr focus)
        {
            try
            {
                string splashwnd = Environment.GetEnvironmentVariable("SecureEngineSplashWnd");
                if (string.IsNullOrEmpty(splashwnd))
                    return;
                int hwnd;
                if (!int.TryParse(splashwnd, out hwnd))
                    return;

                Environment.SetEnvironmentVariable("SecureEngineSplashWnd", null);

                // Focus moves before the splash is told to close; a zero handle skips this step.
                if (focus != IntPtr.Zero)
                {
                    SafeNativeMethods.SetForegroundWindow(focus);
                }

                // PostMessage queues the message and returns without waiting for the splash window
                // to process it; its result is not checked.
                SafeNativeMethods.PostMessageW(new IntPtr(hwnd), WindowMessage.WM_DESTROY, IntPtr.Zero, IntPtr.Zero);
            }
            finally { Environment.SetEnvironmentVariable("SecureEngineSplashWnd", null); }
        }
    }

    /// <summary>
    /// Fields, including the properties' backing fields, are laid out in declaration order so
    /// GetWindowInfo can write into them by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct NativeWindowInfo
    {
        private readonly int cbSize;

        /// <summary>
        /// Throws a Win32Exception built from the last recorded Win32 error when GetWindowInfo
        /// fails, for example when the handle no longer names a window.
        /// </summary>
        public static NativeWindowInfo FromHandle(IntPtr handle)
        {
            var info = new NativeWindowInfo();
            if (!SafeNativeMethods.GetWindowInfo(handle, ref info))
                throw new Win32Exception();
            return info;
        }

        /// <summary>
        /// Zeroes every field, then records the struct's own byte size. A value made with default()
        /// instead has a size of 0.
        /// </summary>
        public unsafe NativeWindowInfo()
        {
            this = default(NativeWindowInfo);
            this.cbSize = sizeof(NativeWindowInfo);
        }

        public int WindowLeft { get; }
        public int WindowTop { get; }
        public int WindowRight { get; }
        public int WindowBottom { get; }
        public int ClientLeft { get; }
        public int ClientTop { get; }
        public int ClientRight { get; }
        public int ClientBottom { get; }
        public uint Style { get; }
        public uint ExStyle { get; }
        public uint WindowStatus { get; }
        public uint XWindowBorders { get; }
        public uint TWindowBorders { get; }
        public ushort AtomWindowType { get; }
        public ushort CreatorVersion { get; }
    }

    /// <summary>
    /// Sequential layout keeps the size first, followed by the status that
    /// ChangeWindowMessageFilterEx reports back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public readonly struct CHANGEFILTERSTRUCT
    {
        public int Size { get; }

        /// <summary>
        /// ExtStatus starts at None and is overwritten by the native call through the ref
        /// parameter.
        /// </summary>
        public unsafe CHANGEFILTERSTRUCT()
        {
            ExtStatus = ChangeFilterExtStatus.None;
            this.Size = sizeof(CHANGEFILTERSTRUCT);
        }

        public ChangeFilterExtStatus ExtStatus { get; }
    }

    public static class WindowEnumerator
    {
        /// <summary>
        /// Passes the buffer's first element by reference, so the native call writes straight into
        /// the array; titles longer than 259 characters come back cut short. The returned count
        /// decides how many characters become the string.
        /// </summary>
        public static string GetWindowText(IntPtr hwnd)
        {
            var buffer = new char[260];
            var l = SafeNativeMethods.GetWindowTextW(hwnd, out buffer[0], buffer.Length);
            if (l < 0)
                throw new Win32Exception();
            return new string(buffer, 0, l);
        }

        /// <summary>
        /// Uses the same buffer technique as GetWindowText, but for the window class name.
        /// </summary>
        public static string GetClassName(IntPtr hwnd)
        {
            var buffer = new char[260];
            var l = SafeNativeMethods.GetClassNameW(hwnd, out buffer[0], buffer.Length);
            if (l < 0)
                throw new Win32Exception();
            return new string(buffer, 0, l);
        }

        /// <summary>
        /// Yields top-level window handles lazily. EnumWindows runs to completion before returning,
        /// so it runs on a thread-pool worker that feeds a collection of capacity one. Each Add
        /// waits until the consumer takes the previous handle, which keeps the native enumeration
        /// in step with the caller's foreach.
        /// </summary>
        public static IEnumerable<IntPtr> EnumWindowHandles()
        {
            using (var handles = new BlockingCollection<IntPtr>(1))
            using (var cancel = new CancellationTokenSource())
            using (var done = new ManualResetEventSlim())
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        SafeNativeMethods.EnumWindows((handle, _) =>
                        {
                            // If the consumer stops early, the cancelled Add throws, and returning
                            // false ends EnumWindows.
                            try { handles.Add(handle, cancel.Token); }
                            catch (OperationCanceledException) { return false; }
                            return true;
                        }, IntPtr.Zero);
                        // Marks the end of input so GetConsumingEnumerable finishes after the last
                        // handle; without it the foreach would block forever.
                        handles.CompleteAdding();
                    }
                    finally { done.Set(); }
                });
                try
                {
                    foreach (var handle in handles.GetConsumingEnumerable())
                        yield return handle;
                }
                finally
                {
                    // This runs when the caller finishes or abandons the foreach. Cancelling
                    // releases a worker blocked in Add, and waiting on done keeps the collection
                    // and token alive until the worker has left the callback, because the using
                    // blocks dispose them right afterwards.
                    cancel.Cancel();
                    done.Wait();
                }
            }
        }

        /// <summary>
        /// Uses the same producer-consumer pattern as EnumWindowHandles, limited to windows owned
        /// by the given thread id.
        /// </summary>
        public static IEnumerable<IntPtr> EnumThreadWindowHandles(int threadid)
        {
            using (var handles = new BlockingCollection<IntPtr>(1))
            using (var cancel = new CancellationTokenSource())
            using (var done = new ManualResetEventSlim())
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        SafeNativeMethods.EnumThreadWindows(threadid, (handle, _) =>
                        {
                            try { handles.Add(handle, cancel.Token); }
                            catch (OperationCanceledException) { return false; }
                            return true;
                        }, IntPtr.Zero);
                        handles.CompleteAdding();
                    }
                    finally { done.Set(); }
                });
                try
                {
                    foreach (var handle in handles.GetConsumingEnumerable())
                        yield return handle;
                }
                finally
                {
                    cancel.Cancel();
                    done.Wait();
                }
            }
        }

        /// <summary>
        /// Eager variant that enumerates on the calling thread and collects every handle that
        /// passes both filters. A null filter accepts everything, and the class name or title is
        /// read only when its filter is present. Returns an empty collection when nothing matches.
        /// </summary>
        public static ReadOnlyCollection<IntPtr> FindThreadWindows(int threadid, Func<string, bool> classname, Func<string, bool> title)
        {
            var hwnds = new List<IntPtr>();
            SafeNativeMethods.EnumThreadWindows(threadid, (handle, _) =>
            {
                if ((classname == null || classname(GetClassName(handle)))
                    && (title == null || title(GetWindowText(handle))))
                {
                    hwnds.Add(handle);
                }
                return true;
            }, IntPtr.Zero);
            return hwnds.AsReadOnly();
        }

        /// <summary>
        /// Walks the process's threads in order and returns the first window that passes both
        /// filters, or null if none does. Returning false stops EnumThreadWindows for the current
        /// thread, and the non-null check then skips the remaining threads.
        /// </summary>
        public static IntPtr? FindProcessWindow(Process process, Predicate<string> classnameFilter, Predicate<string> titleFilter)
        {
            if (process == null)
                throw new ArgumentNullException(nameof(process));

            IntPtr? hwnd = null;
            foreach (ProcessThread thread in process.Threads.OfType<ProcessThread>())
            {
                SafeNativeMethods.EnumThreadWindows(thread.Id, (handle, _) =>
                {
                    if ((classnameFilter == null || classnameFilter(GetClassName(handle)))
                        && (titleFilter == null || titleFilter(GetWindowText(handle))))
                    {
                        hwnd = handle;
                        return false;
                    }
                    return true;
                }, IntPtr.Zero);
                if (hwnd != null)
                    return hwnd;
            }
            return null;
        }
    }

    public enum WindowMessageFilterFlag : int
    {
        Add = 1,
        Remove = 2,
    }

    public enum ChangeFilterExtStatus : int
    {
        None = 0,
        AlreadyAllowedForWnd = 1,
        AlreadyDisallowedForWnd = 2,
        AllowedHigher = 3,
    }

    public enum WindowMessageFilterAction : int
    {
        Allow = 1,
        Disallow = 2,
        Reset = 3,
    }

    /// <summary>
    /// Values are the Win32 message codes; the imports marshal them as unsigned 32-bit integers.
    /// </summary>
    public enum WindowMessage : int
    {
        WM_DESTROY = 0x0010,
        WM_DEVICECHANGE = 0x0219,
        WM_DROPFILES = 0x0233,
        WM_COPYDATA = 0x004A,
        WM_COPYGLOBALDATA = 0x0049,
    }

    /// <summary>
    /// wParam codes that accompany WM_DEVICECHANGE.
    /// </summary>
    public enum DbtMessage : int
    {
        DBT_DEVICEARRIVAL = 0x8000,
        DBT_DEVICEREMOVECOMPLETE = 0x8004,
    }

    public static class SafeNativeMethods
    {
        /// <summary>
        /// Callback for EnumWindows and EnumThreadWindows; returning true continues the enumeration
        /// and returning false stops it.
        /// </summary>
        public delegate bool WNDENUMPROC(IntPtr handle, IntPtr context);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool GetWindowInfo(IntPtr hwnd, ref NativeWindowInfo info);

        [DllImport(@"user32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport(@"user32", SetLastError = true)]
        public static extern IntPtr SendMessageW([In] IntPtr hWnd, [In, MarshalAs(UnmanagedType.U4)] WindowMessage Msg, [In] IntPtr wParam, [In] IntPtr lParam);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool PostMessageW([In] IntPtr hWnd, [In, MarshalAs(UnmanagedType.U4)] WindowMessage Msg, [In] IntPtr wParam, [In] IntPtr lParam);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool PostThreadMessageW([In] int threadid, [In, MarshalAs(UnmanagedType.U4)] WindowMessage Msg, [In] IntPtr wParam, [In] IntPtr lParam);

        [DllImport(@"user32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, IntPtr context);

        [DllImport(@"user32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EnumThreadWindows(int threadid, WNDENUMPROC lpEnumFunc, IntPtr context);

        /// <summary>
        /// The out char parameter passes the address of a single element. Callers pass the first
        /// array slot so the native side fills the whole buffer, and maxcount must not exceed the
        /// array's length.
        /// </summary>
        [DllImport(@"user32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int GetWindowTextW(IntPtr hwnd, [Out] out char str, int maxcount);

        [DllImport(@"user32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int GetClassNameW(IntPtr hwnd, [Out] out char str, int maxcount);

        /// <summary>
        /// Returns the id of the thread that created the window and writes the owning process id to
        /// processid.
        /// </summary>
        [DllImport(@"user32", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int processid);

        [DllImport(@"user32", SetLastError = true)]
        public static extern bool ChangeWindowMessageFilter(WindowMessage windowMessage, WindowMessageFilterFlag flag);

        /// <summary>Modifies User Interface Privilege Isolation (UIPI) message filter for a specified window.</summary>
        [DllImport(@"user32", EntryPoint = "ChangeWindowMessageFilterEx", SetLastError = true)]
        public static extern bool ChangeWindowMessageFilterEx(IntPtr window, WindowMessage windowMessage, WindowMessageFilterAction action, ref CHANGEFILTERSTRUCT extStatus);

        [DllImport("shell32")]
        public static extern void DragAcceptFiles(IntPtr window, bool accept);
    }
}
