/*
 * Defines a small header struct, a settings class with a fixed native layout, and an MD4 helper.
 * ReadOnlyHeader records its own managed size and a KeyDescriptor value. VolumeInfo keeps its
 * fields private behind getter and setter pairs, with StructLayout and MarshalAs fixing how it
 * marshals. Md4Hasher checks at type initialization whether advapi32 and libcrypto load. It then
 * computes MD4 digests either through libcrypto's one-shot MD4 or through advapi32's MD4Init,
 * MD4Update and MD4Final on an Md4State.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public readonly struct ReadOnlyHeader
{
    private readonly int DescriptorSize;
    private readonly KeyDescriptor KeyProtectorType;

    public ReadOnlyHeader()
    {
        KeyProtectorType = default;
        // Unsafe.SizeOf gives the struct's own managed size, including padding.
        // default(ReadOnlyHeader) skips this constructor, so such a value reports a size of 0.
        DescriptorSize = Unsafe.SizeOf<ReadOnlyHeader>();
    }

    public int GetSize() => DescriptorSize;

    public KeyDescriptor GetKind() => KeyProtectorType;
}

/// <summary>
/// Pack = 4 caps field alignment at four bytes, so the ulong field starts on a 4-byte boundary
/// rather than an 8-byte one; CharSet.Unicode pairs with the LPWStr strings below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
internal sealed class VolumeInfo
{
    private ushort Version;
    /// <summary>
    /// Marshaled as a single byte instead of the default four-byte Win32 BOOL.
    /// </summary>
    [MarshalAs(UnmanagedType.U1)]
    private bool UseNTFSStream;
    private AccessFlags PersistentReadOnly;
    private ulong Descriptor;
    /// <summary>
    /// Both strings are marshaled as pointers to null-terminated UTF-16 text, and null becomes a
    /// null pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.LPWStr)]
    private string? JStringPassword;
    [MarshalAs(UnmanagedType.LPWStr)]
    private string? BstrPassword;
    private uint Timeout;
    private int CodePage;
    private int hReaderThread;
    private int Index;
    /// <summary>
    /// Marshaled inline as 16384 bytes inside the structure, not as a pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384, ArraySubType = UnmanagedType.U1)]
    private byte[] VolumeMasterKey; //array [0..16383] of byte

    public ushort GetVersion()
    {
        return Version;
    }

    public void SetVersion(ushort value)
    {
        Version = value;
    }

    public bool IsEnabled()
    {
        return UseNTFSStream;
    }

    public void SetEnabled(bool value)
    {
        UseNTFSStream = value;
    }

    public AccessFlags GetKind()
    {
        return PersistentReadOnly;
    }

    public void SetKind(AccessFlags value)
    {
        PersistentReadOnly = value;
    }

    public ulong GetFlags()
    {
        return Descriptor;
    }

    public void SetFlags(ulong value)
    {
        Descriptor = value;
    }

    public string? MountPoint
    {
        get { return JStringPassword; }
        set { JStringPassword = value; }
    }

    public string? GetLabel()
    {
        return BstrPassword;
    }

    public void SetLabel(string? value)
    {
        BstrPassword = value;
    }

    public TimeSpan GetTimeout()
    {
        // The field holds whole milliseconds.
        return TimeSpan.FromMilliseconds(Timeout);
    }

    public void SetTimeout(TimeSpan value)
    {
        // The cast drops fractions: 2.5 seconds stores 2500, and 1.7 milliseconds stores 1.
        Timeout = (uint)value.TotalMilliseconds;
    }

    public int GetSectorSize()
    {
        return CodePage;
    }

    public void SetSectorSize(int value)
    {
        CodePage = value;
    }

    public int GetSerial()
    {
        return hReaderThread;
    }

    public void SetSerial(int value)
    {
        hReaderThread = value;
    }

    public int GetIndex()
    {
        return Index;
    }

    public void SetIndex(int value)
    {
        Index = value;
    }

    public byte[] GetBuffer()
    {
        return VolumeMasterKey;
    }

    public void SetBuffer(byte[] value)
    {
        VolumeMasterKey = value;
    }
}

internal sealed partial class Md4Hasher
{
    /// <summary>
    /// Both flags are fixed by the static constructor and decide which MD4 path is used.
    /// </summary>
    public static readonly bool hasAdvapi32;
    public static readonly bool hasLibCrypto;

    [DllImport("advapi32", EntryPoint = "MD4Init", ExactSpelling = true)]
    private static extern unsafe void MD4Init(Md4State* context);

    [DllImport("advapi32", EntryPoint = "MD4Update", ExactSpelling = true)]
    private static extern unsafe void MD4Update(Md4State* context, byte* input, int size);

    [DllImport("advapi32", EntryPoint = "MD4Final", ExactSpelling = true)]
    private static extern unsafe void MD4Final(Md4State* context);

    [DllImport("libcrypto", EntryPoint = "MD4", ExactSpelling = true)]
    [UnmanagedCallConv(CallConvs = [typeof(CallConvCdecl)])]
    internal static extern unsafe nint MD4(byte* data, int size, byte* digest);

    static Md4Hasher()
    {
        // TryLoad returns false instead of throwing when a library is missing; the loaded library
        // handle is discarded.
        hasAdvapi32 = NativeLibrary.TryLoad("advapi32", out _);
        hasLibCrypto = NativeLibrary.TryLoad("libcrypto", out _);
    }

    /// <summary>
    /// Calculates the MD4 hash.
    /// </summary>
    public static void ComputeMd4Into(ReadOnlySpan<byte> input, Span<byte> destination)
    {
        // The one-shot libcrypto path runs only when libcrypto alone is present. The state-based
        // path below goes through advapi32.
        if (!hasAdvapi32 && hasLibCrypto)
        {
            ref byte pointer = ref MemoryMarshal.GetReference(input);
            var size = input.Length;
            // Only the first 16 bytes of destination receive the digest; a shorter destination
            // makes Slice throw ArgumentOutOfRangeException.
            var hash = destination.Slice(0, 16);
            ComputeMd4Native(in pointer, size, out hash[0]);
            return;
        }

        InitializeState(out Md4State context);
        UpdateState(ref context, in MemoryMarshal.GetReference(input), input.Length);
        FinalizeState(ref context);
        // On this path the digest is read from the state after MD4Final and copied in full, so
        // destination must be at least as long as the digest or CopyTo throws.
        Span<byte> digest = context.GetDigest().AsSpan();
        digest.CopyTo(destination);
    }

    /// <summary>
    /// Uses the same library choice as ComputeMd4Into but returns a new array, which is 16 bytes on
    /// the libcrypto path.
    /// </summary>
    public static byte[] ComputeMd4Hash(ReadOnlySpan<byte> input)
    {
        if (!hasAdvapi32 && hasLibCrypto)
        {
            var hash = new byte[16];
            ComputeMd4Native(in MemoryMarshal.GetReference(input), input.Length, out hash[0]);
            return hash;
        }

        InitializeState(out Md4State context);
        UpdateState(ref context, in MemoryMarshal.GetReference(input), input.Length);
        FinalizeState(ref context);
        return context.GetDigest().AsSpan().ToArray();
    }

    private static unsafe void ComputeMd4Native(in byte data, int size, out byte digest)
    {
        // An out parameter must be assigned before its address is taken; fixed then pins input and
        // output so they cannot move during the native call.
        digest = 0;
        fixed (byte* input = &data, output = &digest)
        {
            MD4(input, size, output);
        }
    }

    private static unsafe void InitializeState(out Md4State context)
    {
        // Zeroes the whole state before MD4Init fills it, which also satisfies definite assignment
        // of the out parameter.
        context = default;
        fixed (Md4State* state = &context)
        {
            MD4Init(state);
        }
    }

    private static unsafe void UpdateState(ref Md4State context, in byte input, int size)
    {
        fixed (Md4State* state = &context)
        fixed (byte* data = &input)
        {
            MD4Update(state, data, size);
        }
    }

    private static unsafe void FinalizeState(ref Md4State context)
    {
        fixed (Md4State* state = &context)
        {
            MD4Final(state);
        }
    }

    /// <summary>
    /// Passed to advapi32 by pointer, so its sequential field order is the layout the native
    /// functions see: two counters, four state words, an inline 64-byte block from the 16-int fixed
    /// buffer, then the digest.
    /// </summary>
    private unsafe struct Md4State
    {
        private readonly int total1;
        private readonly int total2;
        private readonly int state_a;
        private readonly int state_b;
        private readonly int state_c;
        private readonly int state_d;
        private fixed int data[16];
        private readonly AccessRights digest;

        public readonly AccessRights GetDigest()
        {
            return digest;
        }

        public override readonly string ToString()
        {
            return GetDigest().ToString();
        }
    }
}
