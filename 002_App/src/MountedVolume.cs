/*
 * Declares a Windows-only volume record holding a mount record, a lock object, a device number,
 * state flags, a public WindowsIdentity and a settable mount point.
 */
using System.Runtime.Versioning;
using System.Security.Principal;

[SupportedOSPlatform("windows")]
internal sealed partial class MountedVolume : IStatusFlags
{
    private MountRecord _mountRecord;
    private object _syncLock;
    private int _deviceNumber;
    private bool _isMounted;
    private bool _isReadOnly;
    private bool _isRemovable;
    private bool _isFakeSignature;
    private bool _isWriteOverlay;
    private bool _isDismounting;
    public WindowsIdentity Identity;
    private bool _isDisposed;

    public string MountPoint { get; set; }
}
