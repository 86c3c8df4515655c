using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

#pragma warning disable CA1416
[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiLogicalDisk : Component
{
    static ManagementScope? _managementScope;
    private WmiLogicalDiskProperties? _properties;
    private ManagementObject? _wmiObject;
    private bool _isDisposed;
    private ManagementBaseObject? _systemProperties;
    private ManagementBaseObject? _embeddedObject;
    private bool _isEmbeddedObject;

    public sealed partial class WmiLogicalDiskCollection : ICollection
    {
        private ManagementObjectCollection _moc;

        public sealed partial class WmiLogicalDiskEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _moe;

            public object Current
            {
                get { return new WmiLogicalDisk((ManagementObject)_moe.Current); }
            }
        }

        public int Count { get { return _moc.Count; } }

        public bool IsSynchronized => _moc.IsSynchronized;

        public object SyncRoot => _moc.SyncRoot;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiLogicalDiskProperties
    {
        private ManagementBaseObject? _propValueOGM;
    }

    public sealed class WmiLogicalDiskConverter : TypeConverter
    {
        private TypeConverter? _converterObject;
        private Type? _typeObject;
    }
}
#pragma warning restore CA1416
