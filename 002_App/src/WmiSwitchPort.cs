using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

#pragma warning disable CA1416
[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiSwitchPort : Component
{
    static ManagementScope? _managementScope;
    private WmiSwitchPortProperties? _properties;
    private ManagementObject? _wmiObject;
    private bool _isDisposed;
    private ManagementBaseObject? _systemProperties;
    private ManagementBaseObject? _embeddedObject;
    private bool _isEmbeddedObject;

    public sealed partial class WmiSwitchPortCollection : ICollection
    {
        private ManagementObjectCollection _moc;

        public sealed partial class WmiSwitchPortEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _moe;

            public object Current
            {
                get { return new WmiSwitchPort((ManagementObject)_moe.Current); }
            }
        }

        public int Count { get { return _moc.Count; } }

        public bool IsSynchronized => _moc.IsSynchronized;

        public object SyncRoot => _moc.SyncRoot;
    }

    public sealed class WmiSwitchPortConverter : TypeConverter
    {
        private TypeConverter? _converterObject;
        private Type? _typeObject;
    }

    public enum PortIsolationMode : int
    {
        Isolated = 1,
        Community = 2,
        Promiscuous = 3,
        NULL_ENUM_VALUE = 0,
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiSwitchPortProperties
    {
        private ManagementBaseObject? _propValueOGM;
    }

    public enum SwitchPortMode : int
    {
        Access = 1,
        Trunk = 2,
        Private = 3,
        NULL_ENUM_VALUE = 0,
    }
}
#pragma warning restore CA1416
