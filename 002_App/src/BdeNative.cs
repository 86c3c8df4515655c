/*
 * Opens libbfio handles for libbde, with I/O going either through a native file I/O handle or
 * through callbacks into a managed Stream, and turns native error objects into IOException
 * messages. Both OpenBdeHandle overloads work in the same order: create the I/O handle, create the
 * bfio handle around it with the callback table and HandleFlags.IoHandleManaged, and then store
 * the I/O pointer in the BdeFileHandle. The file overload also sets the file name between those
 * last two steps. Native calls report failure through their status together with an error pointer,
 * which ThrowBdeError takes over and frees. BdeFileHandle and BdeErrorHandle are SafeHandles that
 * free their native objects when they are disposed.
 */
using System;
using System.Buffers;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection.Metadata;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.InteropServices;
using System.Text;
using LTRData.Extensions.Buffers;
using LTRData.Extensions.Split;
using Microsoft.Win32.SafeHandles;

internal static partial class BdeNative
{
    /// <summary>
    /// Takes ownership of a native error pointer. A non-zero pointer becomes an IOException reading
    /// "message: native text", and a zero pointer gives the bare message.
    /// </summary>
    public static void ThrowBdeError(IntPtr value, string message)
    {
        if (value != IntPtr.Zero)
        {
            // The using block frees the native error object after its text is formatted and before
            // the exception leaves the method.
            using var errms = new BdeErrorHandle(value, true);
            var errormessage = errms.ToString();
            throw new IOException($"{message}: {errormessage}");
        }
        throw new IOException(message);
    }

    public static unsafe void OpenBdeHandle(out BdeFileHandle file, string filename)
    {
        // The out parameter is assigned before anything can throw, and null tells the catch block
        // that no bfio handle has been created yet.
        file = null;

        FileIoHandle* handle = default;

        // Only a status of 1 counts as success; any other value means error has been filled in.
        if (BdeNativeMethods.libbfio_file_io_handle_initialize(&handle, out var error) != 1)
            ThrowBdeError(error, "libbde_handle_initialize");

        try
        {
            // Each callback is an export looked up by NativeLibrary.GetExport, with the library
            // and export names taken from ResourceStrings.tds. If the library or an export is
            // missing, Load or GetExport throws, and the catch block frees the I/O handle. The
            // pointers must keep the parameter order of libbfio_handle_initialize.
            if (BdeNativeMethods.libbfio_handle_initialize(
                out file,
                handle,
                (delegate* unmanaged[Cdecl]<FileIoHandle**, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827906)),
                (delegate* unmanaged[Cdecl]<FileIoHandle**, nint, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114828004)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, FileAccess, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827975)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827577)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827548)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827637)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, long, SeekOrigin, nint*, long>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827695)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827672)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827772)),
                (delegate* unmanaged[Cdecl]<FileIoHandle*, ulong*, nint*, int>)NativeLibrary.GetExport(NativeLibrary.Load(ResourceStrings.tds(114827957)), ResourceStrings.tds(114827729)),
                HandleFlags.IoHandleManaged,
                out error) != 1)
                ThrowBdeError(error, "libbde_handle_initialize");

            // On Windows the name goes as UTF-16 to the wide variant with its character count,
            // elsewhere as UTF-8 with its byte count.
            var setname = OperatingSystem.IsWindows() ? BdeNativeMethods.libbfio_file_set_name_wide(file, filename, filename.Length, out error) : BdeNativeMethods.libbfio_file_set_name(file, filename, Encoding.UTF8.GetByteCount(filename), out error);

            // Here only a negative result is treated as failure, which is a looser check than the
            // != 1 used for the initialize calls.
            if (setname < 0)
                ThrowBdeError(error, $"libbde_handle_set_filename {filename}");

            // The pointer is only recorded here. BdeFileHandle never frees it, because the bfio
            // handle owns it.
            file.SetFileIoHandle(handle);
        }
        catch
        {
            // Frees the io handle on any failure, ignoring its own error, and rethrows the
            // original exception. Once the bfio handle exists it manages the io handle, so
            // disposing it frees both.
            if (file is null || file.IsInvalid)
                BdeNativeMethods.libbfio_file_io_handle_free(&handle, out _);
            else
                file.Dispose();
            // A bare throw keeps the original exception and its stack trace.
            throw;
        }
    }

    /// <summary>
    /// Same as the file overload, but libbfio reads and seeks through the managed stream. The io
    /// handle is a GCHandle to the stream, freed by libbfio through the free callback.
    /// </summary>
    public static unsafe void OpenBdeHandle(out BdeFileHandle file, Stream stream)
    {
        // The native side gets a GCHandle value, not a real FileIoHandle address. The normal
        // GCHandle keeps the stream reachable while native code holds it, and the callbacks only
        // turn it back into the Stream through GetStream.
        var handle = (FileIoHandle*)GCHandle.ToIntPtr(GCHandle.Alloc(stream));

        // The callback table is passed in the same positional order as in the file overload.
        if (BdeNativeMethods.libbfio_handle_initialize(
            out file,
            handle,
            &StreamFree,
            &StreamClone,
            &StreamOpen,
            &StreamClose,
            &StreamRead,
            &StreamWrite,
            &StreamSeek,
            &StreamIsOpen,
            &StreamIsOpen,
            &StreamGetSize,
            HandleFlags.IoHandleManaged,
            out var error) != 1)
        {
            // On failure the GCHandle is freed here, so the stream is not left rooted forever.
            GCHandle.FromIntPtr((nint)handle).Free();
            ThrowBdeError(error, "libbde_handle_initialize");
        }

        file.SetFileIoHandle(handle);
    }

    /// <summary>
    /// This is only valid for pointers made by GCHandle.ToIntPtr in this class. Any other value
    /// would not resolve to a GCHandle.
    /// </summary>
    private static unsafe Stream GetStream(FileIoHandle* io_handle) => (Stream)GCHandle.FromIntPtr((nint)io_handle).Target;

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamFree(FileIoHandle** io_handle, nint* error)
    {
        // The caller's pointer is cleared after the free, so the released GCHandle value is not
        // used again.
        GCHandle.FromIntPtr((nint)(*io_handle)).Free();
        *io_handle = null;
        return 1;
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamClone(FileIoHandle** destination, nint source, nint* error)
    {
        *destination = (FileIoHandle*)GCHandle.ToIntPtr(GCHandle.Alloc(GetStream((FileIoHandle*)source)));
        return 1;
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamOpen(FileIoHandle* io_handle, FileAccess access, nint* error) => 1;

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamClose(FileIoHandle* io_handle, nint* error) => 0;

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamIsOpen(FileIoHandle* io_handle, nint* error) => 1;

    /// <summary>
    /// The stream callbacks report any managed exception to libbfio as -1, because an exception
    /// must not cross into native code.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe nint StreamRead(FileIoHandle* io_handle, byte* buffer, nuint size, nint* error)
    {
        try
        {
            // ReadAtLeast keeps reading until size bytes arrive or the stream ends. For example, a
            // 512-byte request with 200 bytes left returns 200, and a request at the end returns
            // 0.
            return GetStream(io_handle).ReadAtLeast(new Span<byte>(buffer, (int)size), (int)size, throwOnEndOfStream: false);
        }
        catch
        {
            return -1;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe nint StreamWrite(FileIoHandle* io_handle, byte* buffer, nuint size, nint* error)
    {
        try
        {
            GetStream(io_handle).Write(new ReadOnlySpan<byte>(buffer, (int)size));
            // Stream.Write either writes the whole span or throws, so a normal return reports the
            // full size.
            return (nint)size;
        }
        catch
        {
            return -1;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe long StreamSeek(FileIoHandle* io_handle, long offset, SeekOrigin whence, nint* error)
    {
        try
        {
            // The native whence value is passed straight through as a SeekOrigin, so the two
            // numberings must match. The new absolute position is returned.
            return GetStream(io_handle).Seek(offset, whence);
        }
        catch
        {
            return -1;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static unsafe int StreamGetSize(FileIoHandle* io_handle, ulong* size, nint* error)
    {
        try
        {
            *size = (ulong)GetStream(io_handle).Length;
            return 1;
        }
        catch
        {
            return -1;
        }
    }

    /// <summary>
    /// This mirrors the native file I/O handle layout. Only Buffer, BufferSize, Offset and Kind are
    /// declared, in that order, so they must match the start of the native structure.
    /// </summary>
    internal struct FileIoHandle
    {
        public unsafe void* Buffer;
        public nuint BufferSize;
        public nint Offset;
        public readonly int Kind;
        /// <summary>
        /// This decodes the stored name up to its terminator. On Windows BufferSize is a count of
        /// UTF-16 characters, and elsewhere it is a count of UTF-8 bytes.
        /// </summary>
        public readonly unsafe string FileName
            => OperatingSystem.IsWindows() ? new ReadOnlySpan<char>(Buffer, (int)BufferSize).ReadNullTerminatedUnicodeString() : new ReadOnlySpan<byte>(Buffer, (int)BufferSize).ReadNullTerminatedMultiByteString(Encoding.UTF8);
    }

    /// <summary>
    /// This owns a native error object. A value of 0 or -1 counts as no error, so ToString returns
    /// "Empty" and ReleaseHandle is not run.
    /// </summary>
    internal sealed class BdeErrorHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public BdeErrorHandle(nint preexistingHandle, bool ownsHandle) : base(ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        protected unsafe override bool ReleaseHandle()
        {
            // Passed by ref so the library gets the address of the stored pointer. The free
            // returns nothing, so it always counts as released.
            BdeNativeMethods.libbde_error_free(ref this.handle);
            return true;
        }

        public override string ToString()
        {
            if (IsInvalid)
                return "Empty";

            // The pool may hand back a larger array. The real buf.Length is what is passed to the
            // native call.
            const int MaxSize = 32000;

            var buf = ArrayPool<byte>.Shared.Rent(MaxSize);

            try
            {
                unsafe
                {
                    int size;

                    // Passing out buf[0] gives the native call the address of the array's first
                    // byte, and passing this lets the marshaller keep the handle alive for the
                    // call. A result of zero or less means no text was written.
                    if ((size = BdeNativeMethods.libbde_error_sprint(this, out buf[0], buf.Length)) <= 0)
                        return $"<no message from libbde for {handle}>";

                    int terminator;

                    // The text is cut at the terminator that IndexOfTerminator finds, so padding
                    // after it is dropped.
                    if ((terminator = buf.AsSpan(0, size).IndexOfTerminator()) >= 0)
                        size = terminator;

                    // On .NET, Encoding.Default is UTF-8.
                    var str = Encoding.Default.GetString(buf, 0, size);

                    // The text is split at '\n', each piece is trimmed (which also removes a
                    // trailing '\r'), and the pieces are rejoined with Environment.NewLine.
                    return string.Join(Environment.NewLine, str.AsMemory().TokenEnumReverse('\n').Select(v => v.Trim()));
                }
            }
            finally
            {
                // The rented buffer goes back to the pool on every path, including the early
                // return.
                ArrayPool<byte>.Shared.Return(buf);
            }
        }
    }

    internal sealed partial class BdeFileHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// This is the I/O handle that the bfio handle manages. It is stored here but never freed
        /// here.
        /// </summary>
        private unsafe FileIoHandle* file;

        /// <summary>
        /// The marshaller needs a parameterless constructor to create the object for out
        /// BdeFileHandle.
        /// </summary>
        public BdeFileHandle() : base(true)
        {
        }

        public BdeFileHandle(nint preexistingHandle, bool ownsHandle) : base(ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        public unsafe void SetFileIoHandle(FileIoHandle* io_handle)
        {
            file = io_handle;
        }

        protected unsafe override bool ReleaseHandle()
        {
            // The handle field is passed by ref so the library can clear it. Any non-negative
            // status counts as released.
            return BdeNativeMethods.libbfio_handle_free(ref this.handle, out _) >= 0;
        }

        /// <summary>
        /// IsClosed is checked first, because a disposed handle would otherwise be reported by its
        /// invalid state.
        /// </summary>
        public override string ToString()
        {
            if (IsClosed)
                return "Closed";

            if (!IsInvalid)
                return $"Handle {handle}";

            return "Not opened";
        }
    }

    internal static partial class BdeNativeMethods
    {
        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static partial int libbde_handle_close(nint handle, out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde")]
        internal static partial void libbde_error_free(ref nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static partial int libbde_error_sprint(BdeErrorHandle error, out byte message_string, nint message_string_size);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static partial int libbde_error_backtrace_sprint(nint handle, out byte message_string, nint message_string_size);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde")]
        internal static unsafe partial int libbfio_file_io_handle_initialize(FileIoHandle** file_io_handle, out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde")]
        internal static unsafe partial int libbfio_file_io_handle_free(FileIoHandle** file_io_handle, out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf16)]
        internal static partial int libbfio_file_set_name_wide(BdeFileHandle handle, string filename, nint filename_length, out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static partial int libbfio_file_set_name(BdeFileHandle handle, string filename, nint filename_length, out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static unsafe partial int libbfio_handle_initialize(
            out BdeFileHandle handle,
            FileIoHandle* file_io_handle,
            delegate* unmanaged[Cdecl]<FileIoHandle**, nint*, int> libbde_file_close,
            delegate* unmanaged[Cdecl]<FileIoHandle**, nint, nint*, int> libbfio_file_open,
            delegate* unmanaged[Cdecl]<FileIoHandle*, FileAccess, nint*, int> libbfio_file_open_wide,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> libbfio_file_exists,
            delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint> libbfio_file_read_buffer,
            delegate* unmanaged[Cdecl]<FileIoHandle*, byte*, nuint, nint*, nint> libbfio_file_write_buffer,
            delegate* unmanaged[Cdecl]<FileIoHandle*, long, SeekOrigin, nint*, long> libbfio_file_seek_offset,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> libbfio_file_resize,
            delegate* unmanaged[Cdecl]<FileIoHandle*, nint*, int> libbfio_file_get_size,
            delegate* unmanaged[Cdecl]<FileIoHandle*, ulong*, nint*, int> libbfio_file_get_file_io_handle_flags, 
            HandleFlags flags, 
            out nint error);

        [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
        [LibraryImport("libbde", StringMarshalling = StringMarshalling.Utf8)]
        internal static partial int libbfio_handle_free(ref nint handle, out nint error);
    }
}
