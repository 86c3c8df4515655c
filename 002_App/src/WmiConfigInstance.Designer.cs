using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiConfigInstance : System.ComponentModel.Component
{
    private static ManagementScope _Scope;

    private WmiConfigEmbeddedObject _privateSystemProperties;

    private ManagementObject _PrivateLateBoundObject;

    private bool _AutoCommit;

    private ManagementBaseObject _PrivateLateBoundEmbeddedObject;

    private ManagementBaseObject _CurrentObject;

    private bool _IsEmbedded;

    public WmiConfigInstance() : base()
    {
        InitializeObject(null, null, null);
    }

    public WmiConfigInstance(string hostMachineName, string rootFolder, string namespaceName, string className) : base()
    {
        InitializeObject(null, new ManagementPath(ConstructPath(hostMachineName, rootFolder, namespaceName, className)), null);
    }

    public WmiConfigInstance(ManagementScope mgmtScope, string rootFolder, string namespaceName, string className, string path) : base()
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(rootFolder, namespaceName, className, path)), null);
    }

    public WmiConfigInstance(ManagementPath path, ObjectGetOptions getOptions) : base()
    {
        InitializeObject((ManagementScope)null, path, getOptions);
    }

    public WmiConfigInstance(ManagementScope mgmtScope, ManagementPath path) : base()
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiConfigInstance(ManagementPath path) : base()
    {
        InitializeObject(null, path, null);
    }

    public WmiConfigInstance(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) : base()
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiConfigInstance(ManagementObject theObject)
    {
        InitializeInstance();
        if (CheckIfProperClass(theObject) == true)
        {
            this._PrivateLateBoundObject = theObject;
            this._privateSystemProperties = new WmiConfigEmbeddedObject(this._PrivateLateBoundObject);
            this._CurrentObject = this._PrivateLateBoundObject;
            return;
        }
        else
        {
            throw new ArgumentException("en-US");
        }
    }

    public WmiConfigInstance(ManagementBaseObject theObject)
    {
        InitializeInstance();
        if (CheckIfProperClass(theObject) == true)
        {
            this._PrivateLateBoundEmbeddedObject = theObject;
            this._privateSystemProperties = new WmiConfigEmbeddedObject(theObject);
            this._CurrentObject = this._PrivateLateBoundEmbeddedObject;
            this._IsEmbedded = true;
            return;
        }
        else
        {
            throw new ArgumentException("en-US");
        }
    }

    public sealed class WmiConfigCollection : System.Collections.ICollection
    {
        private readonly ManagementObjectCollection _WmiCollection;

        public WmiConfigCollection(ManagementObjectCollection value)
        {
            this._WmiCollection = value;
        }

        public int Count
        {
            get
            {
                int _obj = default;

                _obj = _WmiCollection.Count;
                return _obj;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                bool _obj = default;

                _obj = _WmiCollection.IsSynchronized;
                return _obj;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public void CopyTo(Array array, int index)
        {
            _WmiCollection.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new WmiConfigInstance(((ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            IEnumerator _obj = default;

            _obj = new WmiConfigEnumerator(_WmiCollection.GetEnumerator());
            return _obj;
        }

        public sealed class WmiConfigEnumerator : System.Collections.IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator _WmiEnumerator;

            public WmiConfigEnumerator(ManagementObjectCollection.ManagementObjectEnumerator value)
            {
                this._WmiEnumerator = value;
            }

            public object Current
            {
                get
                {
                    WmiConfigInstance _obj;

                    _obj = new WmiConfigInstance(((ManagementObject)(_WmiEnumerator.Current)));
                    return _obj;
                }
            }

            public bool MoveNext()
            {
                bool _obj;

                _obj = _WmiEnumerator.MoveNext();
                return _obj;
            }

            public void Reset()
            {
                _WmiEnumerator.Reset();
            }
        }
    }

    public sealed class ConfigValueConverter : TypeConverter
    {
        private TypeConverter innerConverter;

        private Type t;

        public ConfigValueConverter(Type t)
        {
            this.innerConverter = TypeDescriptor.GetConverter(t);
            this.t = t;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return innerConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return innerConverter.CanConvertTo(context, destType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return innerConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
        {
            return innerConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return innerConverter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
        {
            return innerConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return innerConverter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return innerConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return innerConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return innerConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((t.BaseType == typeof(Enum)))
            {
                if (((value != null) && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return "";
                }
                return innerConverter.ConvertTo(context, culture, value, destinationType);
            }
            if ((t == typeof(bool) && (t.BaseType == typeof(ValueType))))
            {
                if (((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return String.Empty;
                }
                return innerConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return String.Empty;
            }
            return innerConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiConfigEmbeddedObject
    {
        private ManagementBaseObject _EmbeddedObject;

        public WmiConfigEmbeddedObject(ManagementBaseObject EmbeddedObject)
        {
            this._EmbeddedObject = EmbeddedObject;
        }
    }

    public enum AddressType : int
    {
        Other0 = 1,
        IPv4 = 2,
        IPv6 = 3,
        MAC = 4,
        MAC_Spanning_Tree_Priority = 5,
        NULL_ENUM_VALUE = 0,
    }

    public enum BridgeType : int
    {
        Unknown0 = 1,
        Transparent_only = 2,
        SourceRoute_only = 3,
        SourceRouteTransparent = 4,
        NULL_ENUM_VALUE = 0,
    }
}

internal partial class WmiConfigInstance
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeInstance();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException("en-US");
        }

        this._PrivateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this._privateSystemProperties = new WmiConfigEmbeddedObject(this._PrivateLateBoundObject);
        this._CurrentObject = this._PrivateLateBoundObject;
    }

    private void InitializeInstance()
    {
        _AutoCommit = true;
        _IsEmbedded = false;
    }

    private static string ConstructPath(string hostMachineName, string rootFolder, string namespaceName, string className)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "HostMachineName", hostMachineName, "RootFolder", rootFolder, "NamespaceName", namespaceName, "ClassName", className);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
