/*
 * Declares the Windows CNG key storage calls: open a storage provider, import a key blob, encrypt
 * with a key, and free an object. Each native handle is wrapped in a SafeHandle that releases it
 * through NCryptFreeObject. ThrowIfError turns any non-zero status into an exception.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

internal static class NCrypt
{
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeRecord
    {
        public uint Flags;
        public int Kind;
        public int Length;
        public int Offset;
        public int Count;
        public int Reserved;
    }

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out StorageProviderHandle hProvider, string pszProviderName, uint dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(StorageProviderHandle hProvider, IntPtr hImportKey, [MarshalAs(UnmanagedType.LPWStr)] string pszBlobType, IntPtr pParameterList, out KeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(KeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, int cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    public static void ThrowIfError(uint value)
    {
        if (value != 0)
            throw new InvalidOperationException(value + "");
    }

    [System.Security.SecurityCritical]
    public sealed class StorageProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public StorageProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Only zero counts as invalid here, so unlike the base class, a value of -1 would still be
        /// released.
        /// </summary>
        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(handle) == 0;
        }
    };

    [System.Security.SecurityCritical]
    public sealed class KeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public KeyHandle() : base(true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            // Release succeeds only when NCryptFreeObject returns status 0.
            return NCryptFreeObject(handle) == 0;
        }
    };
}
