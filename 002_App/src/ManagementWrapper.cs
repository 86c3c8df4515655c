using System.Management;

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementWrapper : System.ComponentModel.Component {
    
    // Private variables for metadata properties
    private static System.Management.ManagementScope statMgmtScope = null;
    
    private ManagementProperties PrivateSystemProperties;
    
    private ManagementObject PrivateLateBoundObject;
    
    private bool AutoCommit;
    
    private System.Management.ManagementBaseObject embeddedObj;
    
    private System.Management.ManagementBaseObject curObj;
    
    private bool isEmbedded;
    
    public ManagementWrapper() {
        this.InitializeObject(null, null, null);
    }
    
    public ManagementWrapper(string keyInstanceID, string keyVmDevId, string keyBusId, string keyLUN) {
        this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath(keyInstanceID, keyVmDevId, keyBusId, keyLUN)), null);
    }

    public ManagementWrapper(System.Management.ManagementScope mgmtScope, string keyInstanceID, string keyVmDevId, string keyBusId, string keyLUN) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(keyInstanceID, keyVmDevId, keyBusId, keyLUN)), null);
    }

    public ManagementWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, path, getOptions);
    }
    
    public ManagementWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) {
        this.InitializeObject(mgmtScope, path, null);
    }
    
    public ManagementWrapper(System.Management.ManagementPath path) {
        this.InitializeObject(null, path, null);
    }
    
    public ManagementWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, path, getOptions);
    }
    
    public ManagementWrapper(System.Management.ManagementObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            PrivateLateBoundObject = theObject;
            PrivateSystemProperties = new ManagementProperties(PrivateLateBoundObject);
            curObj = PrivateLateBoundObject;
        }
        else {
            throw new System.ArgumentException("Class name does not match.");
        }
    }
    
    public ManagementWrapper(System.Management.ManagementBaseObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            embeddedObj = theObject;
            PrivateSystemProperties = new ManagementProperties(theObject);
            curObj = embeddedObj;
            this.isEmbedded = true;
        }
        else {
            throw new System.ArgumentException("Class name does not match.");
        }
    }
    
    public sealed class EnumAwareConverter : System.ComponentModel.TypeConverter {
        
        private System.ComponentModel.TypeConverter baseConverter;
        
        private System.Type baseType;
        
        public EnumAwareConverter(System.Type type) {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType) {
            return this.baseConverter.CanConvertFrom(context, srcType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            return this.baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }
        
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar) {
            return this.baseConverter.GetProperties(context, value, attributeVar);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetPropertiesSupported(context);
        }
        
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }
        
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValuesSupported(context);
        }
        
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if ((this.baseType.BaseType == typeof(System.Enum))) {
                if (((value != null) 
                            && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && (context != null))) {
                    if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)) {
                        return "NULL_ENUM_VALUE";
                    }
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) 
                        && (this.baseType.BaseType == typeof(System.ValueType)))) {
                if (((value == null) 
                            && (context != null))) {
                    if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)) {
                        return string.Empty;
                    }
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                return string.Empty;
            }
            return this.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
    
    public sealed class ObjectCollection : System.Collections.ICollection {
        
        private ManagementObjectCollection privColObj;
        
        public ObjectCollection(ManagementObjectCollection objCollection) {
            privColObj = objCollection;
        }
        
        public int Count {
            get {
                return privColObj.Count;
            }
        }
        
        public bool IsSynchronized {
            get {
                return privColObj.IsSynchronized;
            }
        }
        
        public object SyncRoot {
            get {
                return this;
            }
        }
        
        public void CopyTo(System.Array array, int index) {
            privColObj.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; (nCtr < array.Length); nCtr = (nCtr + 1)) {
                array.SetValue(new ManagementWrapper(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator() {
            return new ObjectEnumerator(privColObj.GetEnumerator());
        }
        
        public sealed class ObjectEnumerator : System.Collections.IEnumerator {
            
            private ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;
            
            public ObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum) {
                privObjEnum = objEnum;
            }
            
            public object Current {
                get {
                    return new ManagementWrapper(((ManagementObject)(privObjEnum.Current)));
                }
            }
            
            public bool MoveNext() {
                return privObjEnum.MoveNext();
            }

            public void Reset() {
                privObjEnum.Reset();
            }
        }
    }
    
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ManagementProperties {
        
        private System.Management.ManagementBaseObject privObj;
        
        public ManagementProperties(System.Management.ManagementBaseObject obj) {
            privObj = obj;
        }
    }
}

internal partial class ManagementWrapper
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("Class name does not match.");
        }

        PrivateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        PrivateSystemProperties = new ManagementProperties(PrivateLateBoundObject);
        curObj = PrivateLateBoundObject;
    }

    private void Initialize()
    {
        AutoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyInstanceID, string keyVmDevId, string keyBusId, string keyLUN)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyInstanceID, "VmDevId", keyVmDevId, "BusId", keyBusId, "LUN", keyLUN);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
