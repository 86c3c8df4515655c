using System;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using System.Collections;
using System.CodeDom.Compiler;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementClassWrapper : System.ComponentModel.Component
{
    
    // Private property to hold the WMi namespace in which the class resides.
    private static System.Management.ManagementScope statMgmtScope;

    // Private property to hold the system properties of the wrapped object.
    private ManagementClassWrapper.ExpandableValue systemProperties;

    // Private member variable to hold the ManagementObject which is wrapping
    // the system Management object
    private System.Management.ManagementObject lateBoundObject;

    // Private variable to hold whether changes are committed automatically.
    private bool autoCommit;

    // The ManagementBaseObject that is being wrapped.
    private System.Management.ManagementBaseObject embeddedObject;
    private System.Management.ManagementBaseObject currentObject;
    private bool isEmbedded;
    
    public ManagementClassWrapper() {
        this.InitializeObject(null, null, null);
    }
    
    public ManagementClassWrapper(string key) {
        this.InitializeObject(null, new System.Management.ManagementPath(this.ConstructPath(key)), null);
    }
    
    public ManagementClassWrapper(System.Management.ManagementScope mgmtScope, string key) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(this.ConstructPath(key)), null);
    }
    
    public ManagementClassWrapper(System.Management.ManagementPath mgmtPath, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, mgmtPath, getOptions);
    }
    
    public ManagementClassWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath mgmtPath) {
        this.InitializeObject(mgmtScope, mgmtPath, null);
    }

    public ManagementClassWrapper(System.Management.ManagementPath mgmtPath) {
        this.InitializeObject(null, mgmtPath, null);
    }
    
    public ManagementClassWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath mgmtPath, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, mgmtPath, getOptions);
    }
    
    public ManagementClassWrapper(System.Management.ManagementObject theObject) {
        this.Initialize();
        //default constructor is being called from Remoting Framework with Object from Remoting Layer. This may result in a wrong Object construction!! To avoid this add a check.
        if ((this.CheckIfProperClass(theObject) == true)) {
            lateBoundObject = theObject;
            systemProperties = new ManagementClassWrapper.ExpandableValue(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    public ManagementClassWrapper(System.Management.ManagementBaseObject theObject) {
        this.Initialize();
        //default constructor is being called from Remoting Framework with Object from Remoting Layer. This may result in a wrong Object construction!! To avoid this add a check.
        if ((this.CheckIfProperClass(theObject) == true)) {
            embeddedObject = theObject;
            systemProperties = new ManagementClassWrapper.ExpandableValue(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableValue {
        
        private System.Management.ManagementBaseObject baseObject;
        
        public ExpandableValue(System.Management.ManagementBaseObject theArray) {
            baseObject = theArray;
        }
    }
    
    public sealed class ObjectCollectionWrapper : System.Collections.ICollection, System.Collections.IEnumerable {
        
        private System.Management.ManagementObjectCollection objectCollection;
        
        public ObjectCollectionWrapper(System.Management.ManagementObjectCollection collection) {
            objectCollection = collection;
        }
        
        public int Count {
            get {
                int returnValue = objectCollection.Count;
                return returnValue;
            }
        }
        
        public bool IsSynchronized {
            get {
                bool returnValue = objectCollection.IsSynchronized;
                return returnValue;
            }
        }
        
        public object SyncRoot {
            get {
                return this;
            }
        }
        
        public void CopyTo(System.Array array, int index) {
            objectCollection.CopyTo(array, index);
            int nCtr;
            // Walk thru the array and wrap each management object
            for (nCtr = 0; (nCtr < array.Length); nCtr = (nCtr + 1)) {
                array.SetValue(new ManagementClassWrapper(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }

        public System.Collections.IEnumerator GetEnumerator() {
            ManagementClassWrapper.ObjectCollectionWrapper.ObjectEnumeratorWrapper enumerator = new ManagementClassWrapper.ObjectCollectionWrapper.ObjectEnumeratorWrapper(objectCollection.GetEnumerator());
            return enumerator;
        }
        
        public sealed class ObjectEnumeratorWrapper : System.Collections.IEnumerator {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;
            
            public ObjectEnumeratorWrapper(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator) {
                objectEnumerator = enumerator;
            }
            
            public object Current {
                get {
                    ManagementClassWrapper returnObject = new ManagementClassWrapper(((System.Management.ManagementObject)(objectEnumerator.Current)));
                    return returnObject;
                }
            }
            
            public bool MoveNext() {
                bool result = objectEnumerator.MoveNext();
                return result;
            }
            
            public void Reset() {
                objectEnumerator.Reset();
            }
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class WrappedTypeConverter : TypeConverter {
        
        private TypeConverter baseConverter;
        
        private Type baseType;
        
        public WrappedTypeConverter(Type type) {
            baseConverter = TypeDescriptor.GetConverter(type);
            baseType = type;
        }
        
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return baseConverter.CanConvertFrom(context, sourceType);
        }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            return baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            return baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return baseConverter.GetCreateInstanceSupported(context);
        }
        
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            return baseConverter.GetProperties(context, value, attributes);
        }
        
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            return baseConverter.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return baseConverter.GetStandardValuesSupported(context);
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if ((baseType.BaseType == typeof(Enum))) {
                if (((value != null) && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return ResourceStrings.GetString(114825743);
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if ((baseType == typeof(bool)) 
                        && (baseType.BaseType == typeof(ValueType))) {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return string.Empty;
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                return string.Empty;
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class ManagementClassWrapper
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new ManagementClassWrapper.ExpandableValue(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private string ConstructPath(string key)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Key", key);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
