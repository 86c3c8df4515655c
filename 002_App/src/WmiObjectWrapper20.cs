using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper20 : Component
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EmbeddedObjectHolder
    {
        private ManagementBaseObject propMap;

        #region ctor
        public EmbeddedObjectHolder(ManagementBaseObject managementObject)
        {
            propMap = managementObject;
        }
        #endregion
    }

    #region Conversion

    public sealed class DelegatingTypeConverter(Type types) : TypeConverter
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
    #endregion

    #region Collection Class
    public sealed class WmiObjectCollection : ICollection
    {
        private readonly ManagementObjectCollection objCollection;

        #region Constructors

        public WmiObjectCollection(ManagementObjectCollection objCollection)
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
        public bool IsSynchronized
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
            {
                array.SetValue(new WmiObjectWrapper20((ManagementObject)array.GetValue(nCtr)), nCtr);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(objCollection.GetEnumerator());
        }
        #endregion

        #region IEnumerator

        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiObjectWrapper20((ManagementObject)enumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                enumerator.Reset();
            }
        }
        #endregion
    }
    #endregion

    #region Private Properties

    private static ManagementScope _ManagementScope;
    private EmbeddedObjectHolder _Win32_Service_properties;
    private ManagementObject _Win32_Service;
    private bool _priviledgedHandling;
    private ManagementBaseObject _embeddedObject;
    private ManagementBaseObject _curObj;
    private bool _isEmbedded;

    #endregion
    
    #region ctos

    public WmiObjectWrapper20()
    {
        InitializeObject(null, null, null);
    }
    
    public WmiObjectWrapper20(ManagementPath path, ManagementPath definitionVar)
    {
        InitializeObject(null, new ManagementPath(CreatePath(path, definitionVar)), null);
    }
    
    public WmiObjectWrapper20(ManagementScope providerOfInput, ManagementPath path, ManagementPath definitionVar)
    {
        InitializeObject(providerOfInput, new ManagementPath(CreatePath(path, definitionVar)), null);
    }

    public WmiObjectWrapper20(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper20(ManagementScope managementScope, ManagementPath path)
    {
        InitializeObject(managementScope, path, null);
    }

    public WmiObjectWrapper20(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper20(ManagementScope managementScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(managementScope, path, getOptions);
    }
    
    public WmiObjectWrapper20(ManagementObject managementObject)
    {
        Initialize();
        if (CheckIfProperClass(managementObject))
        {
            _Win32_Service = managementObject;
            _Win32_Service_properties = new EmbeddedObjectHolder(_Win32_Service);
            _curObj = _Win32_Service;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    public WmiObjectWrapper20(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            _embeddedObject = theObject;
            _Win32_Service_properties = new EmbeddedObjectHolder(theObject);
            _curObj = _embeddedObject;
            _isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    #endregion
}

internal partial class WmiObjectWrapper20
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        _Win32_Service = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        _Win32_Service_properties = new EmbeddedObjectHolder(_Win32_Service);
        _curObj = _Win32_Service;
    }

    private void Initialize()
    {
        _priviledgedHandling = true;
        _isEmbedded = false;
    }

    private static string CreatePath(System.Management.ManagementPath path, System.Management.ManagementPath definitionVar)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "DefinitionVar", definitionVar);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
