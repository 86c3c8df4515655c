#pragma warning disable IDE1006

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

#pragma warning disable CA1416

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiStatusWrapper : Component
{
    private static ManagementScope _scope = default!;
    private EmbeddedObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class ObjectCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class ObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiStatusWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EmbeddedObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class EmbeddedObjectConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiSettingsWrapper : Component
{
    private static ManagementScope _scope = default!;
    private SettingObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class SettingCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class SettingEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiSettingsWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    public sealed class SettingConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
    public enum SettingKind : int
    {
        Default = 0,
        Weight = 1,
        Absolute = 2,
        None = 3,
        NULL_ENUM_VALUE = 4,
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class SettingObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiAdapterWrapper : Component
{
    private static ManagementScope _scope = default!;
    private AdapterObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class AdapterCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class AdapterEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiAdapterWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    public sealed class AdapterConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AdapterObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiAccessRuleWrapper : Component
{
    private static ManagementScope _scope = default!;
    private AccessRuleObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class AccessRuleCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class AccessRuleEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiAccessRuleWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    public sealed class AccessRuleConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AccessRuleObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public enum AccessType : int
    {
        Unknown0 = 0,
        Allow = 1,
        Deny = 2,
        NULL_ENUM_VALUE = 3,
    }
    public enum TrafficDirection : int
    {
        Unknown0 = 0,
        Incoming = 1,
        Outgoing = 2,
        NULL_ENUM_VALUE = 3,
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiServiceWrapper : Component
{
    private static ManagementScope _scope = default!;
    private ServiceObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class ServiceCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class ServiceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiServiceWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    public sealed class ServiceConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ServiceObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiPolicyWrapper : Component
{
    private static ManagementScope _scope = default!;
    private PolicyObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class PolicyCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class PolicyEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiPolicyWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class PolicyObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class PolicyConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiDeviceWrapper : Component
{
    private static ManagementScope _scope = default!;
    private DeviceObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class DeviceCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class DeviceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiDeviceWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DeviceObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class DeviceConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

public sealed partial class MountRequest : IEquatable<MountRequest>
{
    private readonly FileSystemInfo _fileSystemInfo;
    private readonly string _name;
    private readonly DiscUtils.Iso9660.BootDeviceEmulation _bootEmulation;
    private readonly Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess _diskAccess;
    private readonly Func<Stream> _streamFactory;
    private readonly DiscUtils.FileSystemParameters _fileSystemParameters;
    private readonly string _description;
    public string MountPoint { get; init; }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiNetworkWrapper : Component
{
    private static System.Management.ManagementScope _scope = default!;
    private NetworkObject hiddenPrivateProperty;
    private System.Management.ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private System.Management.ManagementBaseObject PrivateLateBoundObject;
    private System.Management.ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class NetworkCollection : ICollection, IEnumerable
    {
        private System.Management.ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class NetworkEnumerator : IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiNetworkWrapper((System.Management.ManagementObject)_privObjEnum.Current);
        }
    }
    public sealed class NetworkConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class NetworkObject
    {
        private System.Management.ManagementBaseObject PrivateLateBoundObject;
    }
}

/// <summary>
/// Mind about the properties offsets! Do not let the framework change them.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe partial struct ShadowCopyRecord : IShadowCopyRecord
{
    private readonly Guid _vssIdentifier;
    private readonly int _version;
    private readonly RecordKind _recordType;
    private readonly long _relativeBlockOffset;
    private readonly long _currentBlockOffset;
    private readonly long _nextBlockOffset;
    private readonly long _sizeOfInformation;
    private fixed byte _header[72];
    private static readonly Guid s_vssIdentifier;
    private static readonly Guid s_storeInformationIdentifier;
    private readonly Guid _storeInformationIdentifier;
    private readonly Guid _shadowCopyIdentifier;
    private readonly Guid _shadowCopySetIdentifier;
    private readonly int _snapshotContext;
    private readonly int _provider;
    private readonly int _attributeFlags;
    private fixed byte _flags[4];
    private static readonly int s_recordSize;

    public readonly Guid VSSIdentifier => _vssIdentifier;
    public readonly int Version => _version;
    public readonly RecordKind RecordType => _recordType;
    public readonly long RelativeBlockOffset => _relativeBlockOffset;
    public readonly long CurrentBlockOffset => _currentBlockOffset;
    public readonly long NextBlockOffset => _nextBlockOffset;
    public readonly long SizeOfInformation => _sizeOfInformation;

    public readonly Guid StoreInformationIdentifier => _storeInformationIdentifier;

    /// <summary>
    /// Returns true if the VSS provider “hides” shadow copied volumes. This means that a shadow copied
    /// volume will generally not be exposed through interfaces that display drive letters, such as the
    /// Windows Explorer’s My Computer folder
    /// </summary>
    public readonly partial bool IsHidden { get; }
    /// <summary>
    /// Returns true if the shadow copy set has been made visible to other requesters.
    /// </summary>
    public readonly partial bool IsVisible { get; }

    public readonly Guid ShadowCopyIdentifier => _shadowCopyIdentifier;
    public readonly Guid ShadowCopySetIdentifier => _shadowCopySetIdentifier;
    public readonly int SnapshotContext => _snapshotContext;
    public readonly int Provider => _provider;
    public readonly int AttributeFlags => _attributeFlags;
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiVolumeWrapper : Component
{
    private static ManagementScope _scope = default!;
    private VolumeObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class VolumeCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class VolumeEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiVolumeWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class VolumeObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class VolumeConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

internal sealed partial class ChainedStream : Stream
{
    private Stream _baseStream;
    private List<IDisposable> _disposables;
    public override bool CanRead => _baseStream.CanRead;
    public override bool CanWrite => _baseStream.CanWrite;
    public override bool CanSeek => _baseStream.CanSeek;
    public override long Length => _baseStream.Length;
    public override long Position
    {
        get => _baseStream.Position;
        set => _baseStream.Position = value;
    }
}

internal readonly struct LongRecordView : IRecordTyped
{
    private readonly long _recordType;
    public long RecordType => _recordType;
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiProcessWrapper : Component
{
    private static ManagementScope _scope = default!;
    private ProcessObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class ProcessCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class ProcessEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiProcessWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ProcessObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class ProcessConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiSessionWrapper : Component
{
    private static ManagementScope _scope = default!;
    private SessionObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class SessionCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class SessionEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiSessionWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class SessionObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class SessionConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

public abstract class NullTextWriter : TextWriter
{
    private static readonly NullTextWriter s_instance = new NullEncodingWriter();
    private sealed class NullEncodingWriter : NullTextWriter
    {
        public override Encoding Encoding => Encoding.Unicode;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiJobWrapper : Component
{
    private static ManagementScope _scope = default!;
    private JobObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class JobCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class JobEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiJobWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class JobObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class JobConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
sealed class ScaleAttribute : Attribute
{
    static readonly ScaleAttribute Default = new();
    double _value;
    public double Value { get => _value; set => _value = value; }
}

internal sealed partial class EncryptedStream : Stream
{
    private Stream _baseStream;
    private IBlockCipher _cipher;
    private readonly byte[] _buffer;
    public override bool CanRead => _baseStream.CanRead;
    public override bool CanWrite => _baseStream.CanWrite;
    public override bool CanSeek => _baseStream.CanSeek;
    public override long Length => _baseStream.Length;
    public override long Position
    {
        get => _baseStream.Position;
        set => _baseStream.Position = value;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiFileWrapper : Component
{
    private static ManagementScope _scope = default!;
    private FileObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class FileCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class FileEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiFileWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class FileObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class FileConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiShareWrapper : Component
{
    private static ManagementScope _scope = default!;
    private ShareObject hiddenPrivateProperty;
    private ManagementObject _wmiInstance = default!;
    private bool _disposed;
    private ManagementBaseObject PrivateLateBoundObject;
    private ManagementBaseObject updatedPropertiesUnhidden;
    private bool _isEmbedded;
    /// <summary>
    /// Represents a generic WMI Collection.
    /// </summary>
    public sealed partial class ShareCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection _privColObj = default!;
        public int Count => _privColObj.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public sealed partial class ShareEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum = default!;

            public object Current => new WmiShareWrapper((ManagementObject)_privObjEnum.Current);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ShareObject
    {
        private ManagementBaseObject PrivateLateBoundObject;
    }
    public sealed class ShareConverter : TypeConverter
    {
        private TypeConverter converter = default!;
        private Type _type = default!;
    }
}

#pragma warning restore IDE1006, CA1416
