using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance3 : System.ComponentModel.Component
{
    private static ManagementScope _Scope;

    private WmiEmbeddedObject _privateSystemProperties;

    private ManagementObject _PrivateLateBoundObject;

    private bool _AutoCommit;

    private ManagementBaseObject _PrivateLateBoundEmbeddedObject;

    private ManagementBaseObject _CurrentObject;

    private bool _IsEmbedded;

    public WmiInstance3() : base()
    {
        InitializeObject(null, null, null);
    }

    public WmiInstance3(ManagementPath path, ManagementPath InvokeResult) : base()
    {
        InitializeObject(null, new ManagementPath(ConstructPath(path, InvokeResult)), null);
    }

    public WmiInstance3(ManagementScope mgmtScope, ManagementPath path, ManagementPath InvokeResult) : base()
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(path, InvokeResult)), null);
    }

    public WmiInstance3(ManagementPath path, ObjectGetOptions getOptions) : base()
    {
        InitializeObject((ManagementScope)null, path, getOptions);
    }

    public WmiInstance3(ManagementScope mgmtScope, ManagementPath path) : base()
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiInstance3(ManagementPath path) : base()
    {
        InitializeObject(null, path, null);
    }

    public WmiInstance3(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) : base()
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiInstance3(ManagementObject theObject)
    {
        InitializeInstance();
        if (CheckIfProperClass(theObject) == true)
        {
            this._PrivateLateBoundObject = theObject;
            this._privateSystemProperties = new WmiEmbeddedObject(this._PrivateLateBoundObject);
            this._CurrentObject = this._PrivateLateBoundObject;
            return;
        }
        else
        {
            throw new ArgumentException("en-US");
        }
    }

    public WmiInstance3(ManagementBaseObject theObject)
    {
        InitializeInstance();
        if (CheckIfProperClass(theObject) == true)
        {
            this._PrivateLateBoundEmbeddedObject = theObject;
            this._privateSystemProperties = new WmiEmbeddedObject(theObject);
            this._CurrentObject = this._PrivateLateBoundEmbeddedObject;
            this._IsEmbedded = true;
            return;
        }
        else
        {
            throw new ArgumentException("en-US");
        }
    }

    public sealed class WmiObjectCollection : System.Collections.ICollection
    {
        private readonly ManagementObjectCollection _WmiCollection;

        public WmiObjectCollection(ManagementObjectCollection value)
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
                array.SetValue(new WmiInstance3(((ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            IEnumerator _obj = default;

            _obj = new WmiObjectEnumerator(_WmiCollection.GetEnumerator());
            return _obj;
        }

        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator _WmiEnumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator value)
            {
                this._WmiEnumerator = value;
            }

            public object Current
            {
                get
                {
                    WmiInstance3 _obj;

                    _obj = new WmiInstance3(((ManagementObject)(_WmiEnumerator.Current)));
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

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiEmbeddedObject
    {
        private ManagementBaseObject _EmbeddedObject;

        public WmiEmbeddedObject(ManagementBaseObject EmbeddedObject)
        {
            this._EmbeddedObject = EmbeddedObject;
        }
    }

    public sealed class WrappingTypeConverter : TypeConverter
    {
        private TypeConverter _baseConverter;

        private Type _type;

        public WrappingTypeConverter(Type type)
        {
            _baseConverter = TypeDescriptor.GetConverter(type);
            _type = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return _baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return _baseConverter.CanConvertTo(context, destType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return _baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
        {
            return _baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return _baseConverter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
        {
            return _baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return _baseConverter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return _baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return _baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return _baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((_type.BaseType == typeof(Enum)))
            {
                if (((value != null) && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return "";
                }
                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if ((_type == typeof(bool) && (_type.BaseType == typeof(ValueType))))
            {
                if (((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return String.Empty;
                }
                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return String.Empty;
            }
            return _baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiInstance3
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
        this._privateSystemProperties = new WmiEmbeddedObject(this._PrivateLateBoundObject);
        this._CurrentObject = this._PrivateLateBoundObject;
    }

    private void InitializeInstance()
    {
        _AutoCommit = true;
        _IsEmbedded = false;
    }

    private static string ConstructPath(System.Management.ManagementPath path, System.Management.ManagementPath InvokeResult)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "InvokeResult", InvokeResult);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
