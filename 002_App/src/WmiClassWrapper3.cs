using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiClassWrapper3 : Component
{
    private static ManagementScope _ManagementScope;
    private PropertyHolder _Win32_Product_properties;
    private ManagementObject _Win32_Product;
    private bool _priviledgedHandling;
    private ManagementBaseObject _embeddedObject;
    private ManagementBaseObject _curObj;
    private bool _isEmbedded;

    #region ctos

    public WmiClassWrapper3()
    {
        Initialize(null, null, null);
    }
    
    public WmiClassWrapper3(string name, string identifyingNumber, string packageName, string version)
    {
        Initialize(null, new ManagementPath(CreatePath(name, identifyingNumber, packageName, version)), null);
    }
    
    public WmiClassWrapper3(ManagementScope scope, string name, string identifyingNumber, string packageName, string version)
    {
        Initialize(scope, new ManagementPath(CreatePath(name, identifyingNumber, packageName, version)), null);
    }

    public WmiClassWrapper3(ManagementPath path, ObjectGetOptions getOptions)
    {
        Initialize(null, path, getOptions);
    }

    public WmiClassWrapper3(ManagementScope scope, ManagementPath path)
    {
        Initialize(scope, path, null);
    }
    
    public WmiClassWrapper3(ManagementPath path)
    {
        Initialize(null, path, null);
    }
    
    public WmiClassWrapper3(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        Initialize(scope, path, getOptions);
    }
    
    public WmiClassWrapper3(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            _Win32_Product = theObject;
            _Win32_Product_properties = new PropertyHolder(_Win32_Product);
            _curObj = _Win32_Product;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    public WmiClassWrapper3(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            _embeddedObject = theObject;
            _Win32_Product_properties = new PropertyHolder(theObject);
            _curObj = _embeddedObject;
            _isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    #endregion
    
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public sealed class PropertyHolder
    {
        private ManagementBaseObject propMap;

        #region ctor

        public PropertyHolder(ManagementBaseObject managementObject)
        {
            propMap = managementObject;
        }

        #endregion
    }
    #region CollectionClass

    public sealed class WmiObjectCollectionAlt : ICollection
    {
        private readonly ManagementObjectCollection objCollection;

        #region Constructors

        public WmiObjectCollectionAlt(ManagementObjectCollection objCollection)
        {
            this.objCollection = objCollection;
        }
        #endregion

        #region Properties

        public int Count
        {
            get
            {
                return objCollection.Count;
            }
        }
        public Boolean IsSynchronized
        {
            get
            {
                return objCollection.IsSynchronized;
            }
        }
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        #endregion

        #region Methods

        public void CopyTo(Array array, int index)
        {
            objCollection.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; nCtr < array.Length; nCtr++)
                array.SetValue(new WmiClassWrapper3((ManagementObject)array.GetValue(nCtr)), nCtr);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumeratorAlt(objCollection.GetEnumerator());
        }
        #endregion

        #region IEnumerator

        public sealed class WmiObjectEnumeratorAlt : object, System.Collections.IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumeratorAlt(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiClassWrapper3((ManagementObject)enumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }

            public void Reset() {
                enumerator.Reset();
            }
        }
        #endregion
    }
    #endregion

    public sealed class DelegatingConverterAlt(Type types) : TypeConverter
    {
        TypeConverter objTypeConverter = TypeDescriptor.GetConverter(types);
        readonly Type otherTypes = types;

        #region DrillDown
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => objTypeConverter.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => objTypeConverter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) => objTypeConverter.ConvertFrom(context, culture, value);

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary) => objTypeConverter.CreateInstance(context, dictionary);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) => objTypeConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar) => objTypeConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => objTypeConverter.GetPropertiesSupported(context);

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => objTypeConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => objTypeConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => objTypeConverter.GetStandardValuesSupported(context);
        #endregion
        #region ConvertTo
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((otherTypes.BaseType == typeof(Enum)))
            {
                if ((value) is not null)
                {
                    if ((value).GetType().Equals(destinationType))
                    {
                        return value;
                    }
                }

                if (((value == null) && (context != null)) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return ResourceStrings.GetString(114825743);
                }

                return objTypeConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((otherTypes == typeof(bool)) && (otherTypes.BaseType == typeof(ValueType))))
            {
                if (((value == null) && (context != null)) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return string.Empty;
                }

                return objTypeConverter.ConvertTo(context, culture, value, destinationType);
            }

            if ((context != null) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
            {
                return string.Empty;
            }

            return objTypeConverter.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}

internal partial class WmiClassWrapper3
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void Initialize(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        _Win32_Product = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        _Win32_Product_properties = new PropertyHolder(_Win32_Product);
        _curObj = _Win32_Product;
    }

    private void Initialize()
    {
        _priviledgedHandling = true;
        _isEmbedded = false;
    }

    private static string CreatePath(string name, string identifyingNumber, string packageName, string version)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Name", name, "IdentifyingNumber", identifyingNumber, "PackageName", packageName, "Version", version);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
