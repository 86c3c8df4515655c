using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

#pragma warning disable CA1416
[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiRegistryKey : Component
{
    static string? _wmiNamespace;
    static string? _wmiClassName;
    static ManagementScope? _managementScope;
    private WmiRegistryKeyProperties? _properties;
    private ManagementObject? _wmiObject;
    private bool _isDisposed;
    private ManagementBaseObject? _systemProperties;
    private ManagementBaseObject? _embeddedObject;
    private bool _isEmbeddedObject;

    public sealed partial class WmiRegistryKeyCollection : ICollection
    {
        private ManagementObjectCollection _moc;

        public sealed partial class WmiRegistryKeyEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _moe;

            public object Current
            {
                get { return new WmiRegistryKey((ManagementObject)_moe.Current); }
            }
        }

        public int Count { get { return _moc.Count; } }

        public bool IsSynchronized => _moc.IsSynchronized;

        public object SyncRoot => _moc.SyncRoot;
    }

    public sealed class WmiRegistryKeyConverter : TypeConverter
    {
        private TypeConverter? _converterObject;
        private Type? _typeObject;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiRegistryKeyProperties
    {
        private ManagementBaseObject? _propValueOGM;
    }
}
#pragma warning restore CA1416
