using System;
using System.Runtime.InteropServices;
using System.Text;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.IO.Native;

namespace Ralverio.ImageMounter.Devio.Server.SpecializedProviders;

/// <summary>
/// Reads or writes an image in the Expert Witness (EWF) formats through the native libewf
/// library. An image opened for writing takes its media size, sector size, format and segment
/// size from <see cref="SetOutputParameters"/> before the first write, and is finalized when the
/// provider is disposed, after <see cref="Finishing"/> has been raised.
/// </summary>
public partial class DevioProviderLibEwf : IDevioProvider
{
    internal const string LibEwf = "libewf";

    public enum LIBEWF_FORMAT : byte
    {
        ENCASE6 = 0x06,
        SMART = 0x0e,
        V2_ENCASE7 = 0x37
    }

    public struct ImagingParameters
    {
        public ulong MediaSize;

        public uint BytesPerSector;

        public LIBEWF_FORMAT UseEWFFileFormat;

        public ulong SegmentFileSize;

        /// <summary>
        /// Vendor, product and serial number of the source device, written to the image header.
        /// </summary>
        public StorageStandardProperties StorageStandardProperties;
    }

    private IntPtr handle;

    private readonly int flags;

    private long length;

    private uint sectorSize;

    public DevioProviderLibEwf(string[] filenames, int flags)
    {
        this.flags = flags;
        Check(libewf_handle_initialize(out handle, out var error), error);
        Check(libewf_handle_open_wide(handle, filenames, filenames.Length, flags, out error), error);

        if (!CanWrite)
        {
            Check(libewf_handle_get_media_size(handle, out var mediaSize, out error), error);
            Check(libewf_handle_get_bytes_per_sector(handle, out sectorSize, out error), error);
            length = (long)mediaSize;
        }
    }

    public static int AccessFlagsWrite => libewf_get_access_flags_write();

    /// <summary>
    /// Raised before a written image is finalized and closed.
    /// </summary>
    public event EventHandler Finishing;

    public long Length => length;

    public uint SectorSize => sectorSize;

    public bool CanWrite => (flags & AccessFlagsWrite) != 0;

    public void SetOutputParameters(ImagingParameters parameters)
    {
        Check(libewf_handle_set_media_size(handle, parameters.MediaSize, out var error), error);
        Check(libewf_handle_set_bytes_per_sector(handle, parameters.BytesPerSector, out error), error);
        Check(libewf_handle_set_format(handle, (byte)parameters.UseEWFFileFormat, out error), error);

        if (parameters.SegmentFileSize != 0)
        {
            Check(libewf_handle_set_maximum_segment_size(handle, parameters.SegmentFileSize, out error), error);
        }

        var device = parameters.StorageStandardProperties;
        var model = $"{device.VendorId} {device.ProductId}".Trim();
        SetHeaderValue("model", model);
        SetHeaderValue("serial_number", device.SerialNumber);

        length = (long)parameters.MediaSize;
        sectorSize = parameters.BytesPerSector;
    }

    private void SetHeaderValue(string identifier, string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        var id = Encoding.UTF8.GetBytes(identifier);
        var data = Encoding.UTF8.GetBytes(value);
        Check(libewf_handle_set_utf8_header_value(handle, id, id.Length, data, data.Length, out var error), error);
    }

    /// <summary>
    /// Stores a hash value (e.g. "md5") in the image being written.
    /// </summary>
    public void SetHashValue(string identifier, string value)
    {
        var id = Encoding.UTF8.GetBytes(identifier);
        var data = Encoding.UTF8.GetBytes(value);
        Check(libewf_handle_set_utf8_hash_value(handle, id, id.Length, data, data.Length, out var error), error);
    }

    public unsafe int Read(Span<byte> buffer, long fileOffset)
    {
        fixed (byte* ptr = buffer)
        {
            var read = libewf_handle_read_buffer_at_offset(handle, ptr, buffer.Length, fileOffset, out var error);
            Check(read, error);
            return (int)read;
        }
    }

    public unsafe int Write(ReadOnlySpan<byte> buffer, long fileOffset)
    {
        fixed (byte* ptr = buffer)
        {
            var written = libewf_handle_write_buffer_at_offset(handle, ptr, buffer.Length, fileOffset, out var error);
            Check(written, error);
            return (int)written;
        }
    }

    /// <summary>
    /// Throws the library's own message when a call returns a negative result.
    /// </summary>
    private static void Check(nint result, IntPtr error)
    {
        if (result >= 0)
        {
            return;
        }

        var message = new byte[1024];
        var messageLength = error != IntPtr.Zero ? libewf_error_sprint(error, message, message.Length) : 0;
        libewf_error_free(ref error);
        throw new InvalidOperationException($"libewf error: {Encoding.UTF8.GetString(message, 0, Math.Max(messageLength, 0)).TrimEnd('\0')}");
    }

    protected virtual void Dispose(bool disposing)
    {
        if (handle == IntPtr.Zero)
        {
            return;
        }

        if (disposing && CanWrite)
        {
            Finishing?.Invoke(this, EventArgs.Empty);
            Check(libewf_handle_write_finalize(handle, out var finalizeError), finalizeError);
        }

        libewf_handle_close(handle, out var error);
        libewf_handle_free(ref handle, out error);
        handle = IntPtr.Zero;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~DevioProviderLibEwf()
    {
        Dispose(false);
    }

    [LibraryImport(LibEwf)]
    private static partial int libewf_get_access_flags_write();

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_initialize(out IntPtr handle, out IntPtr error);

    [LibraryImport(LibEwf, StringMarshalling = StringMarshalling.Utf16)]
    private static partial int libewf_handle_open_wide(IntPtr handle, string[] filenames, int numberOfFilenames, int accessFlags, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_get_media_size(IntPtr handle, out ulong mediaSize, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_get_bytes_per_sector(IntPtr handle, out uint bytesPerSector, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_media_size(IntPtr handle, ulong mediaSize, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_bytes_per_sector(IntPtr handle, uint bytesPerSector, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_format(IntPtr handle, byte format, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_maximum_segment_size(IntPtr handle, ulong maximumSegmentSize, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_utf8_hash_value(IntPtr handle, byte[] identifier, nint identifierLength, byte[] value, nint valueLength, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_set_utf8_header_value(IntPtr handle, byte[] identifier, nint identifierLength, byte[] value, nint valueLength, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static unsafe partial nint libewf_handle_read_buffer_at_offset(IntPtr handle, byte* buffer, nint size, long offset, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static unsafe partial nint libewf_handle_write_buffer_at_offset(IntPtr handle, byte* buffer, nint size, long offset, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial nint libewf_handle_write_finalize(IntPtr handle, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_close(IntPtr handle, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_handle_free(ref IntPtr handle, out IntPtr error);

    [LibraryImport(LibEwf)]
    private static partial int libewf_error_sprint(IntPtr error, byte[] message, nint size);

    [LibraryImport(LibEwf)]
    private static partial void libewf_error_free(ref IntPtr error);
}
