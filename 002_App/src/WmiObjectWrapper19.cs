using System;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper19 : Component
{
    private static ManagementScope __wmiscope;

    private ExpandableProperties Processinfo;

    private ManagementObject _wmiobject;

    private bool _disposed;

    private ManagementBaseObject _pidata;

    private ManagementBaseObject _piwmiobject;

    private bool _pinotloaded;

    public WmiObjectWrapper19()
    {
        PicreateScope(null, null, null);
    }

    public WmiObjectWrapper19(ManagementPath keyPath, ManagementPath path)
    {
        PicreateScope(null, new ManagementPath(ConstructPath(keyPath, path)), null);
    }

    public WmiObjectWrapper19(ManagementScope scope, ManagementPath keyPath, ManagementPath path)
    {
        PicreateScope(scope, new ManagementPath(ConstructPath(keyPath, path)), null);
    }

    public WmiObjectWrapper19(ManagementPath path, ObjectGetOptions options)
    {
        PicreateScope(null, path, options);
    }

    public WmiObjectWrapper19(ManagementScope scope, ManagementPath path)
    {
        PicreateScope(scope, path, null);
    }

    public WmiObjectWrapper19(ManagementPath path)
    {
        PicreateScope(null, path, null);
    }

    public WmiObjectWrapper19(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
    {
        PicreateScope(scope, path, options);
    }

    public WmiObjectWrapper19(ManagementObject theObject)
    {
        Initialize();
        if (IsManagementClass(theObject))
        {
            _wmiobject = theObject;
            Processinfo = new ExpandableProperties(_wmiobject);
            _piwmiobject = _wmiobject;
            return;
        }

        throw new ArgumentException("");
    }
    // Base Object
    public WmiObjectWrapper19(ManagementBaseObject theObject)
    {
        Initialize();
        if (IsManagementClass(theObject))
        {
            _pidata = theObject;
            Processinfo = new ExpandableProperties(theObject);
            _piwmiobject = _pidata;
            _pinotloaded = true;
            return;
        }

        throw new ArgumentException("");
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableProperties
    {
        private ManagementBaseObject PrivateLateBoundObject;

        public ExpandableProperties(ManagementBaseObject Processinfo)
        {
            PrivateLateBoundObject = Processinfo;
        }
    }

    public sealed class ObjectCollection : System.Collections.ICollection
    {
        private ManagementObjectCollection _dataCollection;
        public ObjectCollection(ManagementObjectCollection dataCollection)
        {
            _dataCollection = dataCollection;
        }

        public int Count => _dataCollection.Count;

        public bool IsSynchronized => _dataCollection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            _dataCollection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObjectWrapper19((ManagementObject)array.GetValue(i)), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator() =>
            new ObjectCollectionEnumerator(_dataCollection.GetEnumerator());

        public sealed class ObjectCollectionEnumerator : System.Collections.IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator _enumData;

            public ObjectCollectionEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumData)
            {
                _enumData = enumData;
            }

            public object Current => new WmiObjectWrapper19((ManagementObject)_enumData.Current);

            public bool MoveNext() => _enumData.MoveNext();

            public void Reset() => _enumData.Reset();
        }
    }

    public sealed class ObjectTypeConverter : TypeConverter
    {
        private TypeConverter converter;

        private Type _type;

        public ObjectTypeConverter(Type type)
        {
            converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            _type = type;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, Type sourceType) =>
            converter.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, Type destinationType) =>
            converter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value) =>
            converter.ConvertFrom(context, culture, value)!;

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, Type destinationType)
        {
            if (_type.BaseType == typeof(Enum))
            {
                if (value is not null && value.GetType() == destinationType)
                    return value;

                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
                {
                    return "(none)";
                }
                return converter.ConvertTo(context, culture, value, destinationType);
            }

            if (_type == typeof(bool) && _type.BaseType == typeof(ValueType))
            {
                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
                {
                    return string.Empty;
                }
                return converter.ConvertTo(context, culture, value, destinationType);
            }

            if (context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
            {
                return string.Empty;
            }
            return converter.ConvertTo(context, culture, value, destinationType);
        }

        public override object? CreateInstance(System.ComponentModel.ITypeDescriptorContext? context, System.Collections.IDictionary propertyValues) =>
            converter.CreateInstance(context, propertyValues);

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext? context) =>
            converter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext? context, object value, Attribute[]? attributes) =>
            converter.GetProperties(context, value, attributes)!;

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext? context) =>
            converter.GetPropertiesSupported(context);

        public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext? context) =>
            converter.GetStandardValues(context)!;

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext? context) =>
            converter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext? context) =>
            converter.GetStandardValuesSupported(context);
    }
}

internal partial class WmiObjectWrapper19
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void PicreateScope(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException("");
        }

        _wmiobject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        Processinfo = new ExpandableProperties(_wmiobject);
        _piwmiobject = _wmiobject;
    }

    private void Initialize()
    {
        _disposed = true;
        _pinotloaded = false;
    }

    private static string ConstructPath(System.Management.ManagementPath keyPath, System.Management.ManagementPath path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", keyPath, "Path", path);

    private bool IsManagementClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
