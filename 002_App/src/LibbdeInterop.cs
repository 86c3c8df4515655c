/*
 * Declares cdecl P/Invoke bindings into the native libbde library for closing a handle, formatting
 * and freeing error objects, and creating and freeing libbfio file and generic I/O handles. Every
 * import returns an int. All but the three error functions also take an nint* error out-parameter,
 * whose result can be formatted with LibbdeErrorSprint or LibbdeErrorBacktraceSprint and released
 * with LibbdeErrorFree.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class LibbdeInterop
{
    /// <summary>
    /// Passed to native code by pointer, so field order and types must stay as declared; C# structs
    /// use sequential layout by default.
    /// </summary>
    internal struct FileIoHandle
    {
        public unsafe void* Context;
        public nuint BufferSize;
        public nint Offset;
        public readonly int Flags;
    }

    internal static class LibbdeNative
    {
        /// <summary>
        /// ExactSpelling binds the entry point name exactly as written, with no A or W suffix
        /// probing.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbde_handle_close", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbdeHandleClose(nint handle, nint* error);

        /// <summary>
        /// Takes the error variable's address rather than its value, the same pattern used by the
        /// free calls below.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbde_error_free", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbdeErrorFree(nint* error);

        /// <summary>
        /// Writes the formatted text into a caller-supplied byte buffer of the given size.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbde_error_sprint", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbdeErrorSprint(nint error, byte* buffer, int size);

        [DllImport("libbde", EntryPoint = "libbde_error_backtrace_sprint", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbdeErrorBacktraceSprint(nint error, byte* buffer, int size);

        /// <summary>
        /// The double pointer receives the address of a FileIoHandle allocated by the native side.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbfio_file_io_handle_initialize", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioFileIoHandleInitialize(FileIoHandle** ioHandle, nint* error);

        [DllImport("libbde", EntryPoint = "libbfio_file_io_handle_free", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioFileIoHandleFree(FileIoHandle** ioHandle, nint* error);

        /// <summary>
        /// Takes the name as UTF-16 code units with an explicit length; LibbfioFileSetName below is
        /// the byte-string form.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbfio_file_set_name_wide", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioFileSetNameWide(nint handle, ushort* name, nint nameLength, nint* error);

        [DllImport("libbde", EntryPoint = "libbfio_file_set_name", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioFileSetName(nint handle, byte* name, nint nameLength, nint* error);

        /// <summary>
        /// Each callback pointer must target a cdecl-callable function, for example a static method
        /// marked UnmanagedCallersOnly; FileAccess and SeekOrigin cross as their underlying integer
        /// values.
        /// </summary>
        [DllImport("libbde", EntryPoint = "libbfio_handle_initialize", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioHandleInitialize(
            nint* handle,
            FileIoHandle* ioHandle,
            delegate* unmanaged[Cdecl]<FileIoHandle**, nint*, int> freeIoHandle,
            delegate* unmanaged[Cdecl]<FileIoHandle**, nint, nint*, int> cloneIoHandle,
            delegate* unmanaged[Cdecl]<FileIoHandle*, FileAccess, nint*, int> open,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> close,
            delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint> read,
            delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint> write,
            delegate* unmanaged[Cdecl]<FileIoHandle*, long, SeekOrigin, nint*, long> seek,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> exists,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> isOpen,
            delegate* unmanaged[Cdecl]<FileIoHandle*, ulong*, nint*, int> getSize,
            H flags,
            nint* error);

        [DllImport("libbde", EntryPoint = "libbfio_handle_free", ExactSpelling = true)]
        [UnmanagedCallConv(CallConvs = new Type[] { typeof(CallConvCdecl) })]
        internal static extern unsafe int LibbfioHandleFree(nint* handle, nint* error);
    }
}
