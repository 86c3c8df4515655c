#pragma warning disable

using System;
using System.ComponentModel;
using System.Collections;
using System.Management;
using System.Reflection;
using System.Globalization;
using System.CodeDom.Compiler;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper : System.ComponentModel.Component {
    
    private static System.Management.ManagementScope statMgmtScope;
    
    private EmbeddedObject privateLateBoundObject;
    
    private System.Management.ManagementObject currentObject;
    
    private bool isPathSet;
    
    private System.Management.ManagementBaseObject currentBaseObject;
    
    private System.Management.ManagementBaseObject currentClass;
    
    private bool isEmbedded;
    
    // Default constructor
    public ManagementObjectWrapper() {
        this.InitializeObject(null, null, null);
    }
    
    // Construct an object given its key values
    public ManagementObjectWrapper(string firstKey, string secondKey, string thirdKey, string fourthKey) {
        this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }
    
    public ManagementObjectWrapper(System.Management.ManagementScope mgmtScope, string firstKey, string secondKey, string thirdKey, string fourthKey) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }
    
    public ManagementObjectWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, path, getOptions);
    }
    
    public ManagementObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) {
        this.InitializeObject(mgmtScope, path, null);
    }
    
    public ManagementObjectWrapper(System.Management.ManagementPath path) {
        this.InitializeObject(null, path, null);
    }
    
    public ManagementObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, path, getOptions);
    }
    
    // Constructor for initializing an object given an SMO ManagementObject
    public ManagementObjectWrapper(System.Management.ManagementObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            currentObject = theObject;
            privateLateBoundObject = new EmbeddedObject(currentObject);
            currentClass = currentObject;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }
    
    // Constructor for initializing an object given an SMO ManagementBaseObject
    public ManagementObjectWrapper(System.Management.ManagementBaseObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            currentBaseObject = theObject;
            privateLateBoundObject = new EmbeddedObject(theObject);
            currentClass = currentBaseObject;
            isEmbedded = true;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }
    
    public sealed class ObjectCollection : System.Collections.ICollection {
        private System.Management.ManagementObjectCollection privColObj;
        
        public ObjectCollection(System.Management.ManagementObjectCollection objCollection) {
            privColObj = objCollection;
        }
        
        public int Count { 
            get {
                ObjectCollection tmp = this;
                return tmp.privColObj.Count;
            }
        }

        public bool IsSynchronized { 
            get {
                ObjectCollection tmp = this;
                return tmp.privColObj.IsSynchronized;
            }
        }

        public object SyncRoot { 
            get {
                ObjectCollection tmp = this;
                return tmp;
            }
        }
        
        public void CopyTo(System.Array array, int index) {
            privColObj.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++) {
                array.SetValue(new ManagementObjectWrapper(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
            return;
        }
        
        public System.Collections.IEnumerator GetEnumerator() {
            return new ObjectEnumerator(privColObj.GetEnumerator());
        }

        public sealed class ObjectEnumerator : System.Collections.IEnumerator {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;
            
            public ObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum) {
                privObjEnum = objEnum;
            }
            
            public object Current { 
                get {
                    return new ManagementObjectWrapper(((System.Management.ManagementObject)(privObjEnum.Current)));
                }
            }
            
            public bool MoveNext() {
                return privObjEnum.MoveNext();
            }
            
            public void Reset() {
                privObjEnum.Reset();
                return;
            }
        }
    }
    
    [global::System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedObject {
        private System.Management.ManagementBaseObject embeddedObj;
        
        public EmbeddedObject(System.Management.ManagementBaseObject privObj) {
            embeddedObj = privObj;
        }
    }

    public sealed class WrappedTypeConverter : System.ComponentModel.TypeConverter {
        private System.ComponentModel.TypeConverter baseConverter;
        
        private System.Type baseType;
        
        public WrappedTypeConverter(System.Type typeParam) {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(typeParam);
            this.baseType = typeParam;
            return;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.CanConvertFrom(context, destinationType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetCreateInstanceSupported(context);
        }
        
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetProperties(context, value, attributes);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetPropertiesSupported(context);
        }
        
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetStandardValuesExclusive(context);
        }
        
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            WrappedTypeConverter tmp = this;
            return tmp.baseConverter.GetStandardValuesSupported(context);
        }
        
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            WrappedTypeConverter tmp2 = this;
            if ((tmp2.baseType.BaseType == typeof(System.Enum))) {
                if (((value != null) 
                            && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return "NULL_ENUM_VALUE" ;
                }
                return tmp2.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((tmp2.baseType == typeof(bool)) 
                        && (tmp2.baseType.BaseType == typeof(System.ValueType)))) {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return string.Empty;
                }
                return tmp2.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                return string.Empty;
            }
            return tmp2.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class ManagementObjectWrapper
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

        currentObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateLateBoundObject = new EmbeddedObject(currentObject);
        currentClass = currentObject;
    }

    private void Initialize()
    {
        isPathSet = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string firstKey, string secondKey, string thirdKey, string fourthKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "FirstKey", firstKey, "SecondKey", secondKey, "ThirdKey", thirdKey, "FourthKey", fourthKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
