using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

/// <summary>
/// Field order, field sizes and Pack = 4 fix the memory layout of this struct, which is passed by
/// reference to KeyProtectorQuery. Adding, removing or reordering a field moves every offset after
/// it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
[SupportedOSPlatform("windows")]
internal struct VolumeStatus
{

    /// <summary>
    /// This is a long rather than an nint so the field is eight bytes in both 32-bit and 64-bit
    /// processes. It holds the GCHandle behind Tag, or zero when no tag is set.
    /// </summary>
    private long tagHandle;

    private readonly ulong reserved;

    private readonly nint reservedPointer1;

    private readonly nint reservedPointer2;

    private readonly int version;

    private byte locked;

    private byte protection;

    private readonly byte encrypted;

    private readonly byte autoUnlock;

    private readonly byte systemDrive;

    private readonly byte readOnly;

    public readonly int GetVersion() => this.version;

    public readonly bool IsLocked() => this.locked != 0;

    public void SetLocked(bool value) => this.locked = (byte)(value ? 1 : 0);

    public readonly bool IsProtected() => this.protection != 0;

    public void SetProtected(bool value) => this.protection = (byte)(value ? 1 : 0);

    public readonly bool IsEncrypted() => this.encrypted != 0;

    public readonly bool HasAutoUnlock() => this.autoUnlock != 0;

    public readonly bool IsSystemDrive() => this.systemDrive != 0;

    public readonly bool IsReadOnly() => this.readOnly != 0;

    public object Tag
    {
        readonly get
        {
            if (this.tagHandle != 0L)
                return GCHandle.FromIntPtr((nint)this.tagHandle).Target;
            return null;
        }
        // The previous handle is freed before a new one is allocated, so each struct holds at most
        // one GCHandle. Assigning null only frees the old handle and leaves zero. Every copy of
        // the struct carries the same handle value, so Tag should be set through one copy only.
        set
        {
            if (this.tagHandle != 0L)
            {
                GCHandle.FromIntPtr((nint)this.tagHandle).Free();
                this.tagHandle = 0L;
            }
            if (value is not null)
                this.tagHandle = (nint)GCHandle.Alloc(value);
        }
    }

    public readonly WindowsIdentity GetWindowsIdentity()
    {
        // WindowsIdentity takes its own duplicate of the token, so the original can be closed as
        // soon as the identity is built.
        using (SafeAccessTokenHandle token = this.GetAccessToken())
            return new WindowsIdentity(token.DangerousGetHandle());
    }

    public readonly SafeAccessTokenHandle GetAccessToken() => KeyProtectorQuery.H(in this);

    public readonly bool HasKeyProtector(int protectorType) => KeyProtectorQuery.H((uint)protectorType, in this);

    public override readonly string ToString()
    {
        string format = ResourceStrings.tds(114851138);
        object[] args = new object[]
        {
            ResourceStrings.tds(114851300), this.tagHandle, this.Tag,
            ResourceStrings.tds(114851314), this.IsProtected(),
            ResourceStrings.tds(114851270), this.IsLocked(),
            ResourceStrings.tds(114850856), this.IsSystemDrive(),
            ResourceStrings.tds(114850854), this.IsEncrypted(),
            ResourceStrings.tds(114850869), this.GetVersion(),
            ResourceStrings.tds(114850821), this.HasAutoUnlock(),
            ResourceStrings.tds(114850921), this.IsReadOnly(),
        };
        return CustomFormatProvider.gmm(FormattableStringFactory.Create(format, args));
    }
}
