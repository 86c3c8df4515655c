using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Views;
using System;

public sealed partial class MountedDiskStateView : DiskStateView
{
    private string _DiskAccessString;
    private DevioServiceFactory.VirtualDiskAccess _DiskAccess;
    private DateTime? _MountedTimestamp;
    private bool _Removable;
    private string _RemovableString;
    private bool _ContainsLockedBitLockerVolumes;
    private bool _ContainsUnlockedBitLockerVolumes;
    private bool _ContainsDeletedVSCs;
    private bool _ContainedVSCsBeforeMount;
    private bool _ContainsVSCs;
    private bool _ForceReadOnly;
    private IDisposableChildren _ServiceListItem;
    private string[] _VolumesWithMessages;
    public string DiskAccessString
    {
        get
        {
            return this._DiskAccessString;
        }

        set
        {
            this._DiskAccessString = value;
        }
    }

    public DevioServiceFactory.VirtualDiskAccess DiskAccess
    {
        get
        {
            return this._DiskAccess;
        }

        set
        {
            this._DiskAccess = value;
        }
    }

    public DateTime? MountedTimestamp
    {
        get
        {
            return this._MountedTimestamp;
        }

        set
        {
            this._MountedTimestamp = value;
        }
    }

    public bool Removable
    {
        get
        {
            return this._Removable;
        }

        set
        {
            this._Removable = value;
        }
    }

    public string RemovableString
    {
        get
        {
            return this._RemovableString;
        }

        set
        {
            this._RemovableString = value;
        }
    }

    public bool ContainsLockedBitLockerVolumes
    {
        get
        {
            return this._ContainsLockedBitLockerVolumes;
        }

        set
        {
            this._ContainsLockedBitLockerVolumes = value;
        }
    }

    public bool ContainsUnlockedBitLockerVolumes
    {
        get
        {
            return this._ContainsUnlockedBitLockerVolumes;
        }

        set
        {
            this._ContainsUnlockedBitLockerVolumes = value;
        }
    }

    public bool ContainsDeletedVSCs
    {
        get
        {
            return this._ContainsDeletedVSCs;
        }

        set
        {
            this._ContainsDeletedVSCs = value;
        }
    }

    public bool ContainedVSCsBeforeMount
    {
        get
        {
            return this._ContainedVSCsBeforeMount;
        }

        set
        {
            this._ContainedVSCsBeforeMount = value;
        }
    }

    public bool ContainsVSCs
    {
        get
        {
            return this._ContainsVSCs;
        }

        set
        {
            this._ContainsVSCs = value;
        }
    }

    public bool ForceReadOnly
    {
        get
        {
            return this._ForceReadOnly;
        }

        set
        {
            this._ForceReadOnly = value;
        }
    }

    public IDisposableChildren ServiceListItem
    {
        get
        {
            return this._ServiceListItem;
        }

        set
        {
            this._ServiceListItem = value;
        }
    }

    public string[] VolumesWithMessages => this._VolumesWithMessages ??= (string[])Volumes?.Clone() ?? Array.Empty<string>();

    public TextValue[] VolumesWithMessagesStringValues => Array.ConvertAll(
        VolumesWithMessages,
        StringConverters.volumeMessageConverter ??= StringConverters.instance.ToTextValue);

    public bool IsWriteOriginal => DiskAccess is DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal or DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem;

    public bool DelayWriteFailed { get; set; }

    public bool DelayWriteFailedMessageShown { get; set; }

    public MountEntry[] MountPointLinks => MountPoints == null ? null : Array.ConvertAll(
        MountPoints,
        StringConverters.mountPointLinkConverter ??= StringConverters.instance.ToMountEntry);

    [Serializable]
    private sealed partial class StringConverters
    {
        public static Converter<string, TextValue> volumeMessageConverter;
        public static Converter<string, MountEntry> mountPointLinkConverter;
        public static readonly StringConverters instance = new StringConverters();

        public TextValue ToTextValue(string value) => new TextValue(value);

        public MountEntry ToMountEntry(string value) => new MountEntry { MountPoint = value };
    }
}
