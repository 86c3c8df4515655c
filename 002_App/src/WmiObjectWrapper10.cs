#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper10 : System.ComponentModel.Component {
    
    // Private property to hold the WMI namespace in which the class resides.
    private static System.Management.ManagementScope statMgmtScope = null;
    
    private WmiPropertyBag _wmiObject;
    
    private System.Management.ManagementObject _wmiHostObject = null;
    
    private bool _autoCommit;
    
    private System.Management.ManagementBaseObject _wmiEmbeddedObject = null;
    
    private System.Management.ManagementBaseObject curObj;
    
    // Flag to indicate whether the instance is an embedded object.
    private bool _isEmbedded;
    
    //Default constructor
    public WmiObjectWrapper10() {
        this.InitializeObject(null, null, null);
    }
    
    //Constructor to initialize the class with a specific name
    public WmiObjectWrapper10(string key1, string key2, string key3, string key4) {
        this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }
    
    //Constructor to initialize the class within a specific namespace and with a specific name
    public WmiObjectWrapper10(System.Management.ManagementScope mgmtScope, string key1, string key2, string key3, string key4) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }
    
    //Constructor to initialize the class within a specific namespace and with a specific name
    public WmiObjectWrapper10(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, path, getOptions);
    }
    
    //Constructor to initialize the class within a specific namespace and with a specific name
    public WmiObjectWrapper10(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) {
        this.InitializeObject(mgmtScope, path, null);
    }
    
    //Constructor to initialize the class within a specific namespace and with a specific name
    public WmiObjectWrapper10(System.Management.ManagementPath path) {
        this.InitializeObject(null, path, null);
    }
    
    //Constructor to initialize the class within a specific namespace and with a specific name
    public WmiObjectWrapper10(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, path, getOptions);
    }
    
    //Constructor to wrap an instance object whose class type is known.
    public WmiObjectWrapper10(System.Management.ManagementObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            _wmiHostObject = theObject;
            _wmiObject = new WmiPropertyBag(_wmiHostObject);
            curObj = _wmiHostObject;
        }
        else {
            throw new System.ArgumentException("The class type of the supplied Management Object does not match the expected Wrapper Type");
        }
    }
    
    //Constructor to wrap an instance object whose class type is known.
    public WmiObjectWrapper10(System.Management.ManagementBaseObject theEmbeddedObject) {
        Initialize();
        //This is an embedded object, so set the property accordingly.
        if ((CheckIfProperClass(theEmbeddedObject) == true)) {
            _wmiEmbeddedObject = theEmbeddedObject;
            _wmiObject = new WmiPropertyBag(theEmbeddedObject);
            curObj = _wmiEmbeddedObject;
            _isEmbedded = true;
        }
        else {
            throw new System.ArgumentException("The class type of the supplied Management Object does not match the expected Wrapper Type");
        }
    }

    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class WmiPropertyBag {
        
        private System.Management.ManagementBaseObject _mWrapee;
        
        public WmiPropertyBag(System.Management.ManagementBaseObject obj) {
            _mWrapee = obj;
        }
    }

    /// <summary>
    ///<para>The collection class that holds all instances of the WmiObjectWrapper10 class.</para>
    ///</summary>
    public sealed class WmiObjectCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        
        private System.Management.ManagementObjectCollection _enumerator;
        
        public WmiObjectCollection(System.Management.ManagementObjectCollection enumerator) {
            _enumerator = enumerator;
        }
        
        public int Count {
            get {
                return _enumerator.Count;
            }
        }
        
        public bool IsSynchronized {
            get {
                return _enumerator.IsSynchronized;
            }
        }
        
        public object SyncRoot {
            get {
                return this;
            }
        }
        
        public void CopyTo(System.Array array, int index) {
            _enumerator.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i = (i + 1)) {
                array.SetValue(new WmiObjectWrapper10(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator() {
            return new WmiObjectEnumerator(_enumerator.GetEnumerator());
        }

        /// <summary>
        ///<para>The class enumerator class that is used to enumerate over all instances of the WmiObjectWrapper10 class.</para>
        ///</summary>
        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator _enumerator;
            
            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator) {
                _enumerator = enumerator;
            }
            
            public object Current {
                get {
                    return new WmiObjectWrapper10(((System.Management.ManagementObject)(_enumerator.Current)));
                }
            }
            
            public bool MoveNext() {
                return _enumerator.MoveNext();
            }
            
            public void Reset() {
                _enumerator.Reset();
            }
        }
    }
    
    /// <summary>
    ///<para>TypeConverter to handle null values for ValueType properties.</para>
    ///</summary>
    public sealed class WmiValueConverter : System.ComponentModel.TypeConverter {
        
        private System.ComponentModel.TypeConverter _baseConverter;
        
        private System.Type _type;
        
        public WmiValueConverter(System.Type type) {
            _baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            _type = type;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType) {
            return _baseConverter.CanConvertFrom(context, srcType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            return _baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            return _baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            return _baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return _baseConverter.GetCreateInstanceSupported(context);
        }
        
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar) {
            return _baseConverter.GetProperties(context, value, attributeVar);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return _baseConverter.GetPropertiesSupported(context);
        }
        
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            return _baseConverter.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            return _baseConverter.GetStandardValuesExclusive(context);
        }
        
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return _baseConverter.GetStandardValuesSupported(context);
        }
        
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if ((this._type.BaseType == typeof(System.Enum))) {
                if (((value != null) 
                            && (value.GetType() == destinationType))) {
                    return value;
                }

                if ((((value == null) 
                            && (context != null)) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                    return "NULL_ENUM_VALUE";
                }

                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((this._type == typeof(bool)) 
                        && (this._type.BaseType == typeof(System.ValueType)))) {
                if ((((value == null) 
                            && (context != null)) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                    return string.Empty;
                }

                return _baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                return string.Empty;
            }

            return _baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
#pragma warning restore 1591

internal partial class WmiObjectWrapper10
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("The class type of the supplied Management Object does not match the expected Wrapper Type");
        }

        _wmiHostObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        _wmiObject = new WmiPropertyBag(_wmiHostObject);
        curObj = _wmiHostObject;
    }

    private void Initialize()
    {
        _autoCommit = true;
        _isEmbedded = false;
    }

    private static string ConstructPath(string key1, string key2, string key3, string key4)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "1", key1, "2", key2, "3", key3, "4", key4);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
