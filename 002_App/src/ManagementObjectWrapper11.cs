using System;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using System.Collections;
using System.CodeDom.Compiler;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper11 : System.ComponentModel.Component
{
    
    // Private property to hold the WMi namespace in which the class resides.
    private static System.Management.ManagementScope statMgmtScope;

    // Private property to hold the system properties of the wrapped object.
    private ManagementObjectWrapper11.ExpandableObject systemProperties;

    // Private member variable to hold the ManagementObject which is wrapping
    // the system Management object
    private System.Management.ManagementObject lateBoundObject;

    // Private variable to hold whether changes are committed automatically.
    private bool autoCommit;

    // The ManagementBaseObject that is being wrapped.
    private System.Management.ManagementBaseObject embeddedObject;
    private System.Management.ManagementBaseObject currentObject;
    private bool isEmbedded;
    
    public ManagementObjectWrapper11() {
        this.InitializeObject(null, null, null);
    }
    
    public ManagementObjectWrapper11(string key) {
        this.InitializeObject(null, new System.Management.ManagementPath(this.ConstructPath(key)), null);
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementScope mgmtScope, string key) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(this.ConstructPath(key)), null);
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementPath mgmtPath, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, mgmtPath, getOptions);
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath mgmtPath) {
        this.InitializeObject(mgmtScope, mgmtPath, null);
    }

    public ManagementObjectWrapper11(System.Management.ManagementPath mgmtPath) {
        this.InitializeObject(null, mgmtPath, null);
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath mgmtPath, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, mgmtPath, getOptions);
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementObject theObject) {
        this.Initialize();
        //default constructor is being called from Remoting Framework with Object from Remoting Layer. This may result in a wrong Object construction!! To avoid this add a check.
        if ((this.CheckIfProperClass(theObject) == true)) {
            lateBoundObject = theObject;
            systemProperties = new ManagementObjectWrapper11.ExpandableObject(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    public ManagementObjectWrapper11(System.Management.ManagementBaseObject theObject) {
        this.Initialize();
        //default constructor is being called from Remoting Framework with Object from Remoting Layer. This may result in a wrong Object construction!! To avoid this add a check.
        if ((this.CheckIfProperClass(theObject) == true)) {
            embeddedObject = theObject;
            systemProperties = new ManagementObjectWrapper11.ExpandableObject(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
    
    public sealed class ObjectCollection : System.Collections.ICollection, System.Collections.IEnumerable {
        
        private System.Management.ManagementObjectCollection objectCollection;
        
        public ObjectCollection(System.Management.ManagementObjectCollection collection) {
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
                array.SetValue(new ManagementObjectWrapper11(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }

        public System.Collections.IEnumerator GetEnumerator() {
            ManagementObjectWrapper11.ObjectCollection.ObjectEnumerator enumerator = new ManagementObjectWrapper11.ObjectCollection.ObjectEnumerator(objectCollection.GetEnumerator());
            return enumerator;
        }
        
        public sealed class ObjectEnumerator : System.Collections.IEnumerator {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;
            
            public ObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator) {
                objectEnumerator = enumerator;
            }
            
            public object Current {
                get {
                    ManagementObjectWrapper11 returnObject = new ManagementObjectWrapper11(((System.Management.ManagementObject)(objectEnumerator.Current)));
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
    
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableObject {
        
        private System.Management.ManagementBaseObject baseObject;
        
        public ExpandableObject(System.Management.ManagementBaseObject theArray) {
            baseObject = theArray;
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class DelegatingTypeConverter : TypeConverter {
        
        private TypeConverter baseConverter;
        
        private Type baseType;
        
        public DelegatingTypeConverter(Type type) {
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

internal readonly struct IdValue {
    public readonly int Id;
    public IdValue(int id) => Id = id;
}

internal partial class ManagementObjectWrapper11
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
        systemProperties = new ManagementObjectWrapper11.ExpandableObject(lateBoundObject);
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
