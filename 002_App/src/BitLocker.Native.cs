/*
 * Wraps a native libbde volume so managed code can supply BitLocker credentials, attach an
 * encrypted source and read volume data and metadata. The constructor creates the native volume
 * inside a VolumeHandle. Credentials arrive through SetKeys, the password setters,
 * ReadStartupKeyFile or ApplySettings. SetPassword and SetStartupKeyStream attach a file or stream
 * through the private Open overloads, which give the file I/O handle to the VolumeHandle. Instance
 * methods that reach native code check the disposed flag first, and BdeNative.ThrowBdeError turns
 * a negative status into an exception. Dispose releases the VolumeHandle, which closes the volume,
 * disposes the attached file handle and frees the native object.
 */
using System.Collections.Specialized;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

internal sealed partial class BitLockerVolume : IDisposable
{
    /// <summary>
    /// Created once by the constructor and read-only afterwards, so every native call made by this
    /// instance goes through the same handle; GetVolumeHandle returns it without a disposal check.
    /// </summary>
    private readonly VolumeHandle volume_handle;
    /// <summary>
    /// Becomes true in DisposeCore; after that, the public instance methods that reach native code
    /// throw ObjectDisposedException.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Returns the access-flag value used when opening the encrypted source; it is read only once,
    /// into bde_access_flags_read.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_get_access_flags_read", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    private static extern int GetAccessFlagsRead();

    /// <summary>
    /// Attaches an already opened BdeFileHandle as the volume's source with the given access flags;
    /// like most imports here it returns an int status, negative on failure, with details in the
    /// out error pointer.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_open_file_io_handle", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeOpenFileIoHandle(VolumeHandle encrypted_volume, BdeNative.BdeFileHandle file_io_handle, int access_flags, out nint error);

    /// <summary>
    /// The native volume pointer is marshaled straight into a VolumeHandle, so the SafeHandle owns
    /// it from the moment the call returns.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_initialize", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeInitialize(out VolumeHandle encrypted_volume, out nint error);

    /// <summary>
    /// Takes a reference to the first UTF-16 char and a separate length in chars, so a ReadOnlySpan
    /// can be passed without building a string.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_set_utf16_password", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeSetUtf16Password(VolumeHandle encrypted_volume, in char password, nint password_length, out nint error);

    /// <summary>
    /// Returns a native-sized count of bytes read, or a negative value on failure, instead of a
    /// status code.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_read_buffer_at_offset", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern nint VolumeReadBufferAtOffset(VolumeHandle encrypted_volume, out byte buffer, nint amount, long offset, out nint error);

    /// <summary>
    /// Close and free take the raw pointer rather than a VolumeHandle because ReleaseHandle calls
    /// them with the handle field itself; free takes it by ref so the native side can update that
    /// field.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_close", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeClose(nint encrypted_volume, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_free", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeFree(ref nint encrypted_volume, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_lock", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeLock(VolumeHandle encrypted_volume, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_unlock", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeUnlock(VolumeHandle encrypted_volume, out nint error);

    /// <summary>
    /// A non-negative result is the lock state itself: IsLocked reads zero as unlocked and any
    /// other value as locked.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_is_locked", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeIsLocked(VolumeHandle encrypted_volume, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_number_of_key_protectors", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetKeyProtectorCount(VolumeHandle encrypted_volume, out int number_of_protectors, out nint error);

    /// <summary>
    /// The protector handle returned here is owned by the caller; GetKeyProtector wraps it in a
    /// KeyProtector and disposes it.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_get_key_protector", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetKeyProtector(VolumeHandle encrypted_volume, int index, out KeyProtector.KeyProtectorHandle protector, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_set_utf16_recovery_password", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeSetUtf16RecoveryPassword(VolumeHandle encrypted_volume, in char password, nint password_length, out nint error);

    /// <summary>
    /// Both byte arrays are passed with explicit sizes taken from their lengths.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_set_keys", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeSetKeys(VolumeHandle encrypted_volume, byte[] key_data, nint key_data_size, byte[] tweak_key_data, nint tweak_key_data_size, out nint error);

    /// <summary>
    /// This UTF-8 variant and the UTF-16 variant below differ only in how the file name is
    /// marshaled; ReadStartupKeyFile picks one per platform.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_read_startup_key", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeReadStartupKey(VolumeHandle encrypted_volume, [MarshalAs(UnmanagedType.LPUTF8Str)] string filename, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_read_startup_key_wide", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeReadStartupKeyWide(VolumeHandle encrypted_volume, [MarshalAs(UnmanagedType.LPWStr)] string filename, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_utf16_description", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetUtf16Description(VolumeHandle encrypted_volume, out char utf16_string, nint utf16_string_size, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_utf16_description_size", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetUtf16DescriptionSize(VolumeHandle encrypted_volume, out nint utf16_string_size, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_creation_time", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetCreationTime(VolumeHandle encrypted_volume, out long filetime, out nint error);

    /// <summary>
    /// The buffer size is passed with the Guid so the native side knows how many bytes it may
    /// write; callers pass sizeof(Guid), which is 16.
    /// </summary>
    [DllImport("libbde", EntryPoint = "libbde_volume_get_volume_identifier", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetVolumeIdentifier(VolumeHandle encrypted_volume, out Guid guid, nint guid_structure_size, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_encryption_method", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetEncryptionMethod(VolumeHandle encrypted_volume, out EncryptionMethod encmethod, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_volume_get_size", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int VolumeGetSize(VolumeHandle encrypted_volume, out long size, out nint error);

    /// <summary>
    /// If native initialization fails, the exception propagates before volume_handle is assigned,
    /// so no instance is produced.
    /// </summary>
    public BitLockerVolume()
    {
        var status = VolumeInitialize(out VolumeHandle handle, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "libbde_volume_initialize");
        }

        volume_handle = handle;
    }

    /// <summary>
    /// Initialized with the type's static state, so GetAccessFlagsRead runs only once; if libbde
    /// cannot be loaded there, the failure surfaces as a TypeInitializationException when the field
    /// is first needed.
    /// </summary>
    private static readonly int bde_access_flags_read = GetAccessFlagsRead();

    /// <summary>
    /// Every Open call passes this value, so the encrypted source is always opened with the read
    /// access flags.
    /// </summary>
    public static int GetAccessFlags()
    {
        return bde_access_flags_read;
    }

    public VolumeHandle GetVolumeHandle()
    {
        return volume_handle;
    }

    /// <summary>
    /// Applies the optional settings found in props, each keyed by a resource string.
    /// StringDictionary returns null for a missing key, so absent entries are skipped. Steps run in
    /// a fixed order: keys, user password, recovery password, then the two startup-key entries. The
    /// first failing step throws and leaves the later ones unapplied.
    /// </summary>
    public void ApplySettings(StringDictionary props)
    {
        var key_file = props[ResourceStrings.GetString(114829096)];
        if (key_file is not null)
        {
            // SetKeys runs only when both file entries are present; either one alone is ignored.
            var startup_key = props[ResourceStrings.GetString(114829091)];
            if (startup_key is not null)
            {
                // Both file reads start before either is awaited, and GetResult blocks and
                // rethrows the original exception, such as FileNotFoundException, rather than an
                // AggregateException. The first file's contents become the key data and the
                // second's the tweak key data.
                var key_bytes = File.ReadAllBytesAsync(key_file);
                var startup_key_bytes = File.ReadAllBytesAsync(startup_key);
                SetKeys(key_bytes.GetAwaiter().GetResult(), startup_key_bytes.GetAwaiter().GetResult());
            }
        }

        // The is { } pattern binds the value only when the lookup returned non-null.
        if (props[ResourceStrings.GetString(114902489)] is { } bde_password)
        {
            SetUserPassword(bde_password.AsSpan());
        }

        if (props[ResourceStrings.GetString(114829116)] is { } bde_recover_password)
        {
            SetRecoveryPassword(bde_recover_password.AsSpan());
        }

        if (props[ResourceStrings.GetString(114829059)] is { } startup_key_file)
        {
            ReadStartupKeyFile(startup_key_file);
        }

        // This entry goes to the same ReadStartupKeyFile as the previous one, so when both are
        // present, two startup key files are read in turn.
        if (props[ResourceStrings.GetString(114829161)] is { } external_key)
        {
            ReadStartupKeyFile(external_key);
        }
    }

    /// <summary>
    /// Sets the full volume encryption key and the tweak key.
    /// </summary>
    public void SetKeys(byte[] key_data, byte[] tweak_key_data)
    {
        // A null array fails on its Length before the native call; an empty one is passed with a
        // size of zero.
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        if (VolumeSetKeys(GetVolumeHandle(), key_data, key_data.Length, tweak_key_data, tweak_key_data.Length, out var error) < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while setting the volume keys");
        }
    }

    public void SetUserPassword(ReadOnlySpan<char> password)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // Passes the span's first char by reference with its length in chars, so no string is
        // built on the managed side.
        if (VolumeSetUtf16Password(GetVolumeHandle(), in MemoryMarshal.GetReference(password), password.Length, out var error) < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while setting the volume password");
        }
    }

    public void SetRecoveryPassword(ReadOnlySpan<char> password)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        if (VolumeSetUtf16RecoveryPassword(GetVolumeHandle(), in MemoryMarshal.GetReference(password), password.Length, out var error) < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while setting the volume recovery password");
        }
    }

    /// <summary>
    /// Retrieves the volume description, or null when the volume has none.
    /// </summary>
    public string GetVolumeDescription()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // Uses two calls: the first reports the buffer size in chars, and the second fills a
        // buffer of that size.
        var status = VolumeGetUtf16DescriptionSize(GetVolumeHandle(), out var size, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the volume description size");
        }

        // A zero status or a zero size both mean there is no description, and null is returned
        // without the second native call.
        if (status == 0 || size == 0)
        {
            return null;
        }

        // The size counts the terminating null.
        var description = new char[size];
        // Passing description[0] as out lets the native call write straight into the managed
        // array.
        if (VolumeGetUtf16Description(GetVolumeHandle(), out description[0], size, out error) < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the volume description");
        }

        // The last char is the terminator and is dropped, so a reported size of 6 yields a
        // five-character string.
        return new string(description, 0, (int)size - 1);
    }

    public void ReadStartupKeyFile(string file_name)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        int status;
        nint error;
        // On Windows the file name goes to the UTF-16 entry point; other platforms pass it as
        // UTF-8.
        if (OperatingSystem.IsWindows())
        {
            status = VolumeReadStartupKeyWide(GetVolumeHandle(), file_name, out error);
        }
        else
        {
            status = VolumeReadStartupKey(GetVolumeHandle(), file_name, out error);
        }

        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the volume startup key");
        }
    }

    public void SetPassword(string file_name)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // Attaches the named file as the volume's encrypted source through the file-name Open
        // overload, which also decides who owns the file handle.
        Open(GetVolumeHandle(), file_name);
    }

    public void SetStartupKeyStream(Stream stream)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // The stream is attached the same way through the stream Open overload.
        Open(GetVolumeHandle(), stream);
    }

    public int ReadBuffer(long offset, Span<byte> buffer)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // buffer[0] throws IndexOutOfRangeException for an empty span before any native call;
        // otherwise up to buffer.Length bytes are requested at offset.
        var count = VolumeReadBufferAtOffset(GetVolumeHandle(), out buffer[0], buffer.Length, offset, out var error);
        if (count < 0)
        {
            // The length is formatted in hexadecimal and the offset in decimal, so a 4096-byte
            // read at offset 8192 is reported as 1000 bytes at offset 8192.
            BdeNative.ThrowBdeError(error, $"Error when reading {buffer.Length:X} bytes at offset {offset}{ResourceStrings.GetString(114899216)}");
        }

        // The native count is narrowed to int and may be smaller than the buffer length, so
        // callers must rely on the returned value.
        return (int)count;
    }

    public void Lock()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeLock(GetVolumeHandle(), out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while locking bde_volume");
        }
    }

    /// <summary>
    /// Unlocks a locked bde_volume
    /// </summary>
    public void Unlock()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeUnlock(GetVolumeHandle(), out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while unlocking bde_volume");
        }
    }

    /// <summary>
    /// Determines if a bde_volume is locked
    /// </summary>
    public bool IsLocked()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeIsLocked(GetVolumeHandle(), out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while obtaining the status bde_volume");
        }
        // Any non-zero, non-negative status means locked.
        return status != 0;
    }

    /// <summary>
    /// Retrieves the creation time
    /// </summary>
    public DateTimeOffset GetCreationTime()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeGetCreationTime(GetVolumeHandle(), out long FileTime, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading volume creation time");
        }
        // The value is treated as a Windows FILETIME (100-nanosecond intervals since 1601 UTC) and
        // converted to a DateTimeOffset in the local time zone.
        return DateTimeOffset.FromFileTime(FileTime);
    }

    /// <summary>
    /// Retrieves the unique identifier value
    /// </summary>
    public unsafe Guid GetVolumeIdentifier()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // sizeof(Guid) is what makes this method unsafe.
        var status = VolumeGetVolumeIdentifier(GetVolumeHandle(), out Guid guid, sizeof(Guid), out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading volume identifier");
        }
        return guid;
    }

    /// <summary>
    /// Retrieves the encryption method
    /// </summary>
    public EncryptionMethod GetEncryptionMethod()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeGetEncryptionMethod(GetVolumeHandle(), out EncryptionMethod encmethod, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading volume encryption method");
        }
        return encmethod;
    }

    /// <summary>
    /// Retrieves the unencrypted size of a bde_volume
    /// </summary>
    public long GetSize()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeGetSize(GetVolumeHandle(), out long size, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading volume size");
        }
        return size;
    }

    /// <summary>
    /// Retrieves the key protectors
    /// </summary>
    public LookupKey[] GetKeyProtectors()
    {
        // Queries the count first, then fetches each protector by index. A count of zero returns
        // an empty array, and a failure at any index throws and discards the entries already read.
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = VolumeGetKeyProtectorCount(GetVolumeHandle(), out int count, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the volume key protectors count");
        }

        var key_protectors = new LookupKey[count];
        for (var i = 0; i < count; i++)
        {
            key_protectors[i] = GetKeyProtector(i);
        }

        return key_protectors;
    }

    /// <summary>
    /// Retrieves a specific key protector.
    /// </summary>
    public LookupKey GetKeyProtector(int index)
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // The native protector handle belongs to this method: the using declaration wraps it and
        // disposes it once the identifier and type have been copied into the LookupKey.
        var status = VolumeGetKeyProtector(GetVolumeHandle(), index, out KeyProtector.KeyProtectorHandle protector_handle, out var error);

        if (status < 0)
        {
            // The error message ends with the failing index.
            BdeNative.ThrowBdeError(error, $"{ResourceStrings.GetString(114829052)}{index}");
        }

        using var volume_key_protector = new KeyProtector(protector_handle);
        return new LookupKey(volume_key_protector.GetIdentifier(), volume_key_protector.GetProtectorType());
    }

    /// <summary>
    /// Validates the volume handle and file name, opens a BdeFileHandle for the file, and asks
    /// libbde to use it as the volume's source with the read access flags. On any failure the new
    /// file handle is disposed and the exception rethrown. On success ownership passes to the
    /// VolumeHandle, which disposes it in ReleaseHandle.
    /// </summary>
    private static void Open(VolumeHandle volume, string file_name)
    {
        ArgumentNullException.ThrowIfNull(volume);
        // A closed handle, or an invalid one whose value is 0 or -1 for this SafeHandle base, is
        // reported as disposed.
        ObjectDisposedException.ThrowIf(volume.IsInvalid || volume.IsClosed, volume);
        ArgumentException.ThrowIfNullOrWhiteSpace(file_name);

        BdeNative.OpenBdeHandle(out var file_io_handle, file_name);
        try
        {
            var status = VolumeOpenFileIoHandle(volume, file_io_handle, GetAccessFlags(), out var error);
            if (status < 0)
            {
                BdeNative.ThrowBdeError(error, "Error when trying to open file" + file_name + ResourceStrings.GetString(114900247));
            }
        }
        catch
        {
            file_io_handle.Dispose();
            throw;
        }

        // The handle is stored only after the native open succeeded, so the VolumeHandle never
        // holds one that was disposed on failure.
        volume.SetFileHandle(file_io_handle);
    }

    /// <summary>
    /// Same sequence as the file-name overload, but the file I/O handle is built around the
    /// caller's stream, which must not be null.
    /// </summary>
    private static void Open(VolumeHandle volume, Stream stream)
    {
        ArgumentNullException.ThrowIfNull(volume);
        ObjectDisposedException.ThrowIf(volume.IsInvalid || volume.IsClosed, volume);
        ArgumentNullException.ThrowIfNull(stream);

        BdeNative.OpenBdeHandle(out var file_io_handle, stream);
        try
        {
            var status = VolumeOpenFileIoHandle(volume, file_io_handle, GetAccessFlags(), out var error);
            if (status < 0)
            {
                BdeNative.ThrowBdeError(error, ResourceStrings.GetString(114828640));
            }
        }
        catch
        {
            file_io_handle.Dispose();
            throw;
        }

        volume.SetFileHandle(file_io_handle);
    }

    public bool IsDisposed()
    {
        return disposed;
    }

    private void SetDisposed(bool value)
    {
        disposed = value;
    }

    /// <summary>
    /// A repeat call does nothing because the flag is already set. Only the disposing path releases
    /// the VolumeHandle; with disposing false, just the flag is set.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!IsDisposed())
        {
            if (disposing)
            {
                GetVolumeHandle().Dispose();
            }

            SetDisposed(true);
        }
    }

    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Reads the first 512 bytes and checks for the eight-byte "-FVE-FS-" marker at offsets 3 to 10
    /// and the 0x55 0xAA boot-sector signature at offsets 510 and 511. The stream is rewound to 0
    /// before and after, so it must be seekable. A stream shorter than 512 bytes makes ReadExactly
    /// throw EndOfStreamException.
    /// </summary>
    public static bool IsBitLockerVolume(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[512];
        stream.Position = 0;
        stream.ReadExactly(buffer);
        stream.Position = 0;

        return buffer.Slice(3, 8).SequenceEqual("-FVE-FS-"u8)
            && buffer.Slice(510, 2) is [0x55, 0xAA];
    }

    /// <summary>
    /// SafeHandle for bde_volume.
    /// </summary>
    public sealed partial class VolumeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// The file I/O handle attached by Open, kept here so it is released together with the
        /// native volume in ReleaseHandle.
        /// </summary>
        private BdeNative.BdeFileHandle? io;

        /// <summary>
        /// The parameterless constructor lets the interop marshaller create this handle for out
        /// parameters such as the one in VolumeInitialize; the handle owns the native volume.
        /// </summary>
        public VolumeHandle() : base(true)
        {
        }

        public BdeNative.BdeFileHandle? GetFileHandle()
        {
            return io;
        }

        public void SetFileHandle(BdeNative.BdeFileHandle? value)
        {
            io = value;
        }

        public VolumeHandle(nint handle, bool ownsHandle) : base(ownsHandle)
        {
            SetHandle(handle);
        }

        /// <summary>
        /// Closes the volume, disposes and clears the attached file handle, then frees the native
        /// object. The close status is ignored; only a negative free status makes this return
        /// false.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            BitLockerVolume.VolumeClose(handle, out var error);

            GetFileHandle()?.Dispose();
            SetFileHandle(null);
            // handle is passed by ref so the native free can overwrite the field.
            var status = BitLockerVolume.VolumeFree(ref handle, out error);
            return status >= 0;
        }

        /// <summary>
        /// A closed handle gives a resource string, a valid one its hexadecimal value such as
        /// 0x1F40, and a value of 0 or -1 gives "invalid".
        /// </summary>
        public override string ToString()
        {
            if (IsClosed)
            {
                return ResourceStrings.GetString(114827898);
            }

            if (!IsInvalid)
            {
                return $"0x{handle:X}";
            }

            return "invalid";
        }
    }
}
