using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

[SupportedOSPlatform("windows")]
internal sealed partial class HashHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    public HashHandle() : base(true)
    {
    }

    [DllImport("bcrypt", EntryPoint = "BCryptCreateHash", CharSet = CharSet.Unicode)]
    private static extern int BCryptCreateHash([In] AlgorithmHandle algorithm, out HashHandle hash, in byte hashObject, int hashObjectLength, in byte secret, int secretLength, uint flags);

    [DllImport("bcrypt", EntryPoint = "BCryptCreateHash", CharSet = CharSet.Unicode)]
    private static extern int BCryptCreateHash([In] AlgorithmHandle algorithm, out HashHandle hash, byte[] hashObject, int hashObjectLength, byte[] secret, int secretLength, uint flags);

    public static HashHandle CreateHash(AlgorithmHandle algorithm)
    {
        // A null hash object and a null secret, both with zero length, let CNG allocate the hash
        // state itself and give a hash with no secret.
        Ralverio.ImageMounter.IO.Native.NativeFileIO.NtDllTry(HashHandle.BCryptCreateHash(algorithm, out HashHandle hash, null, 0, null, 0, 0));
        return hash;
    }

    [DllImport("bcrypt", EntryPoint = "BCryptDestroyHash", ExactSpelling = true)]
    private static extern int BCryptDestroyHash(nint hash);

    /// <summary>
    /// Release counts as successful only for a non-negative status.
    /// </summary>
    protected override bool ReleaseHandle() => HashHandle.BCryptDestroyHash(this.handle) >= 0;

    [DllImport("bcrypt", EntryPoint = "BCryptHashData", ExactSpelling = true)]
    internal static extern unsafe int BCryptHashData(nint hash, byte* input, int inputLength, uint flags);

    [DllImport("bcrypt", EntryPoint = "BCryptFinishHash", ExactSpelling = true)]
    internal static extern unsafe int BCryptFinishHash(nint hash, byte* output, int outputLength, uint flags);

    private static unsafe int aabk(HashHandle hash, out byte data, int dataLength, uint flags)
    {
        // The span's first byte is pinned where it lies; out only hands its address on.
        fixed (byte* input = &data)
            return HashHandle.BCryptHashData(hash.handle, input, dataLength, flags);
    }

    public void HashData(Span<byte> data) => Ralverio.ImageMounter.IO.Native.NativeFileIO.NtDllTry(aabk(this, out MemoryMarshal.GetReference(data), data.Length, 0));
}

[SupportedOSPlatform("windows")]
internal static partial class CryptoApi
{
    private struct BlobHeader {
        public byte Type;

        public byte Version;

        public ushort Reserved;
        
        public AlgorithmId AlgorithmId;
    }

    private struct PublicKeyBlob
    {
        public CryptoApi.BlobHeader Header;

        public int KeySize;
    }

    private struct KeyDerivationInfo
    {

        public AlgorithmId AlgorithmId;

        public nint Pointer;

        public int Size;

        public nint Reserved;

        public int ReservedSize;
    }

    [DllImport("advapi32", EntryPoint = "CryptAcquireContext", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptAcquireContext(out nint provider, char* container, char* providerName, int providerType, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptCreateHash", CharSet = CharSet.Unicode)]

    private static extern bool CryptCreateHash(nint provider, AlgorithmId algorithm, nint key, uint flags, out nint hash);

    [DllImport("advapi32", EntryPoint = "CryptSetHashParam", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptSetHashParam(nint hash, uint param, void* data, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptHashData", CharSet = CharSet.Unicode)]

    private static extern bool CryptHashData(nint hash, in byte data, int dataLength, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptGetHashParam", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptGetHashParam(nint hash, uint param, void* data, ref int dataLength, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptGetHashParam", CharSet = CharSet.Unicode)]

    private static extern bool CryptGetHashParam(nint hash, uint param, out byte data, ref int dataLength, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptDestroyHash", CharSet = CharSet.Unicode)]

    private static extern bool CryptDestroyHash(nint hash);

    [DllImport("advapi32", EntryPoint = "CryptDestroyKey", CharSet = CharSet.Unicode)]

    private static extern bool CryptDestroyKey(nint key);

    [DllImport("advapi32", EntryPoint = "CryptReleaseContext", CharSet = CharSet.Unicode)]

    private static extern bool CryptReleaseContext(nint provider, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptImportKey", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptImportKey(nint provider, void* data, int dataLength, nint publicKey, uint flags, out nint key);

    [DllImport("advapi32", EntryPoint = "CryptSetKeyParam", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptSetKeyParam(nint key, uint param, void* data, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptSetKeyParam", CharSet = CharSet.Unicode)]

    private static extern bool CryptSetKeyParam(nint key, uint param, in byte data, uint flags);

    [DllImport("advapi32", EntryPoint = "CryptDuplicateKey", CharSet = CharSet.Unicode)]

    private static extern unsafe bool CryptDuplicateKey(nint key, void* reserved, uint flags, out nint newKey);

    [DllImport("advapi32", EntryPoint = "CryptEncrypt", CharSet = CharSet.Unicode)]

    private static unsafe extern bool CryptEncrypt(nint key, nint hash, [MarshalAs(UnmanagedType.Bool)] bool final, uint flags, byte* data, ref int dataLength, int bufferLength);

    public static unsafe bool EncryptBuffer(nint key, byte* buffer, int blocks, bool encrypt)
    {
        // This turns a count of 16-byte blocks into bytes; for example, 4 blocks become 64 bytes.
        // The count must stay at or below int.MaxValue / 16 for the product to fit in an int.
        blocks *= 16;
        // With final set to false, no padding is added or removed. The data length must therefore
        // be whole blocks, and the buffer is changed in place with its size unchanged.
        if (!encrypt)
            return CryptoApi.CryptDecrypt(key, (nint)0, false, 0U, buffer, ref blocks);
        // The buffer size passed equals the data length because unpadded output is never longer
        // than the input.
        return CryptoApi.CryptEncrypt(key, (nint)0, false, 0U, buffer, ref blocks, blocks);
    }

    [DllImport("advapi32", EntryPoint = "CryptDecrypt", CharSet = CharSet.Unicode)]
    private static extern unsafe bool CryptDecrypt(nint key, nint hash, [MarshalAs(UnmanagedType.Bool)] bool final, uint flags, byte* data, ref int dataLength);
}

internal static partial class FveNative
{
    /// <summary>
    /// The values are bits, and one result can combine several; for example, ActiveDirectory | File
    /// is 9.
    /// </summary>
    [Flags]
    public enum KeyProtectorType : ushort
    {
        None = 0,
        ActiveDirectory = 1,
        Cloud = 2,
        AzureAD = 4,
        File = 8,
        Printed = 16, // 0x0010
    }

    [DllImport("fveapi", EntryPoint = "FveOpenVolume", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]

    private static extern int FveOpenVolume(string volumePath, [MarshalAs(UnmanagedType.Bool)] bool writeAccess, out VolumeHandle volume);

    private static readonly string fveToolPath = System.IO.Path.Join(Environment.SystemDirectory, ResourceStrings.tds(114904290));

    /// <summary>
    /// This check runs once, when the type is first used. A tool added or removed afterwards is not
    /// seen until the process restarts.
    /// </summary>
    private static readonly bool fveToolExists = System.IO.File.Exists(FveNative.fveToolPath);

    public static System.Threading.Tasks.Task<int> RunFveToolAsync(this ManagementObjectComponent volume) => Ralverio.ImageMounter.Extensions.WaitAsyncExtensions.RunProcessAsync(FveNative.fveToolPath, volume.DeviceID);

    public static bool IsFveAvailable() => FveNative.fveToolExists;

    [SupportedOSPlatform("windows")]
    public static unsafe FveNative.KeyProtectorType GetRecoveryBackupInfo(this ManagementObjectComponent volume, Guid protectorId)
    {
        FveNative.KeyProtectorType result;
        // The volume is opened without write access.
        Ralverio.ImageMounter.IO.Native.NativeFileIO.NtDllTry(FveNative.FveOpenVolume(volume.DeviceID.TrimEnd('\\'), false, out VolumeHandle handle));
        // The volume handle is disposed after the query. The flags are copied into result first so
        // they outlive the handle.
        using (handle)
        {
            FveNative.KeyProtectorType backupInfo;
            Ralverio.ImageMounter.IO.Native.NativeFileIO.NtDllTry(FveNative.aaca(handle, &protectorId, out backupInfo));
            result = backupInfo;
        }
        return result;
    }

    [DllImport("fveapi", EntryPoint = "FveGetRecoveryPasswordBackupInformation", ExactSpelling = true)]

    internal static extern unsafe int FveGetRecoveryPasswordBackupInformation(nint volume, Guid* protectorId, FveNative.KeyProtectorType* backupInfo);

    private static unsafe int aaca(VolumeHandle volume, Guid* protectorId, out FveNative.KeyProtectorType backupInfo)
    {
        fixed (FveNative.KeyProtectorType* info = &backupInfo)
            return FveNative.FveGetRecoveryPasswordBackupInformation(volume.DangerousGetHandle(), protectorId, info);
    }
}

/// <summary>
/// A volume opened through fveapi; closed with FveCloseVolume.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class VolumeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    public VolumeHandle() : base(true)
    {
    }

    [DllImport("fveapi", EntryPoint = "FveCloseVolume", ExactSpelling = true)]
    private static extern int FveCloseVolume(nint volume);

    protected override bool ReleaseHandle() => VolumeHandle.FveCloseVolume(this.handle) >= 0;
}

/// <summary>
/// A CNG algorithm provider; closed with BCryptCloseAlgorithmProvider.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class AlgorithmHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    public AlgorithmHandle() : base(true)
    {
    }

    [DllImport("bcrypt", EntryPoint = "BCryptCloseAlgorithmProvider", ExactSpelling = true)]
    private static extern int BCryptCloseAlgorithmProvider(nint algorithm, uint flags);

    protected override bool ReleaseHandle() => AlgorithmHandle.BCryptCloseAlgorithmProvider(this.handle, 0) >= 0;
}

/// <summary>
/// CryptoAPI algorithm identifier (ALG_ID).
/// </summary>
internal enum AlgorithmId : uint
{
}
