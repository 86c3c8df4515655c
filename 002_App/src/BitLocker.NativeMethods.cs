/*
 * Wraps one native libbde key protector so its identifier and type can be read. The constructor
 * receives a KeyProtectorHandle obtained from the volume. Each getter checks for disposal and
 * turns a negative native status into an exception through BdeNative.ThrowBdeError. Dispose
 * releases the handle, whose ReleaseHandle frees the native protector.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

public sealed partial class KeyProtector : IDisposable
{
    private bool disposed;
    private readonly KeyProtectorHandle key_protector_handle;

    [DllImport("libbde", EntryPoint = "libbde_key_protector_free", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int KeyProtectorFree(ref nint key_protector, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_key_protector_get_identifier", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int KeyProtectorGetIdentifier(KeyProtectorHandle key_protector, out Guid id_pointer, nint size, out nint error);

    [DllImport("libbde", EntryPoint = "libbde_key_protector_get_type", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern int KeyProtectorGetType(KeyProtectorHandle key_protector, out KeyProtectorType bde_key_protectorType, out nint error);

    /// <summary>
    /// The wrapper takes ownership of the handle: Dispose releases it, so the caller must not use
    /// it afterwards.
    /// </summary>
    internal KeyProtector(KeyProtectorHandle handle)
    {
        key_protector_handle = handle;
    }

    public bool IsDisposed()
    {
        return disposed;
    }

    private void SetDisposed(bool value)
    {
        disposed = value;
    }

    public KeyProtectorHandle GetHandle()
    {
        return key_protector_handle;
    }

    /// <summary>Retrieves the identifier value.</summary>
    public unsafe Guid GetIdentifier()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        // The Guid's size, 16 bytes, is passed so the native call knows the buffer length.
        var status = KeyProtectorGetIdentifier(GetHandle(), out Guid guid, sizeof(Guid), out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the key protector identifier");
        }
        return guid;
    }

    /// <summary>Retrieves the type.</summary>
    public KeyProtectorType GetProtectorType()
    {
        ObjectDisposedException.ThrowIf(IsDisposed(), this);
        var status = KeyProtectorGetType(GetHandle(), out KeyProtectorType bde_key_protectorType, out var error);
        if (status < 0)
        {
            BdeNative.ThrowBdeError(error, "An error occurred while reading the key protector type");
        }
        return bde_key_protectorType;
    }

    /// <summary>
    /// Repeat calls do nothing, and the handle is released only on the disposing path.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!IsDisposed())
        {
            if (disposing)
            {
                GetHandle().Dispose();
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
    /// SafeHandle for bde_key_protector_handle.
    /// </summary>
    public sealed class KeyProtectorHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public KeyProtectorHandle() : base(true)
        {
        }

        public KeyProtectorHandle(nint handle, bool ownsHandle) : base(ownsHandle)
        {
            SetHandle(handle);
        }

        /// <summary>
        /// Frees the native protector through the ref handle field and reports success only for a
        /// non-negative status.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            var status = KeyProtectorFree(ref handle, out var error);
            return status >= 0;
        }

        /// <summary>
        /// Same formatting as VolumeHandle: a resource string when closed, the hexadecimal value
        /// when valid, otherwise "invalid".
        /// </summary>
        public override string ToString()
        {
            if (IsClosed)
            {
                return ResourceStrings.GetString(114827898);
            }

            if (!IsInvalid)
            {
                return $@"0x{handle:X}";
            }

            return "invalid";
        }
    }

    /// <summary>
    /// Backed by ushort, so KeyProtectorGetType writes a two-byte value; a code not listed here
    /// still arrives as an unnamed enum value rather than failing.
    /// </summary>
    public enum KeyProtectorType : ushort
    {
        ClearKey = 0,
        TPM = 256,
        StartupKey = 512,
        TPMAndPin = 1280,
        RecoveryPassword = 2048,
        Password = 8192,
    }
}
