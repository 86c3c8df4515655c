using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Runtime.Versioning;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class  WmiObjectWrapper11 : System.ComponentModel.Component {
    
    private static System.Management.ManagementScope staticManagementScope;
    
    private WmiPropertyBag privateSystemProperties;
    
    // Private objects holding information about underlying ManagementObject.
    private System.Management.ManagementObject privateLateBoundObject;
    
    private bool privateIsBound;
    
    // The current IWbemClassObject represented by the object.
    private System.Management.ManagementBaseObject currentObject;
    
    // Representing 'lateBoundObject' or 'currentClassObject' is the active one.
    private System.Management.ManagementBaseObject activeBaseObject;
    
    private bool curObjInited;
    
    // Constructor used when an existed wmi object has been passed to us
    public WmiObjectWrapper11(System.Management.ManagementObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            privateLateBoundObject = theObject;
            privateSystemProperties = new WmiPropertyBag(privateLateBoundObject);
            activeBaseObject = privateLateBoundObject;
            return;
        }
        else {
            throw new System.ArgumentException("Class name does not match.");
        }
    }
    
    // Constructor used when an existed wmi object has been passed to us
    public WmiObjectWrapper11(System.Management.ManagementBaseObject theObject) {
        Initialize();
        if ((CheckIfProperClass(theObject) == true)) {
            currentObject = theObject;
            privateSystemProperties = new WmiPropertyBag(currentObject);
            activeBaseObject = currentObject;
            curObjInited = true;
            return;
        }
        else {
            throw new System.ArgumentException("Class name does not match.");
        }
    }
    
    public WmiObjectWrapper11() {
        InitializeObject(null, null, null);
    }

    public WmiObjectWrapper11(string path) {
        InitializeObject(null, new System.Management.ManagementPath(ConstructPath(path)), null);
    }

    public WmiObjectWrapper11(System.Management.ManagementScope mgmtScope, string path) {
        InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(path)), null);
    }

    public WmiObjectWrapper11(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper11(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper11(System.Management.ManagementPath path) {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper11(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public sealed class WmiObjectCollection : System.Collections.ICollection {
        
        private System.Management.ManagementObjectCollection privColObj;
        
        // Constructor
        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection) {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;
        
        public void CopyTo(System.Array array, int index) {
            privColObj.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i = (i + 1)) {
                array.SetValue(new WmiObjectWrapper11(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator() {
            return new WmiObjectEnumerator(privColObj.GetEnumerator());
        }
        
        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;
            
            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum) {
                privObjEnum = objEnum;
            }
            
            public object Current => new WmiObjectWrapper11(((System.Management.ManagementObject)(privObjEnum.Current)));
            
            public bool MoveNext() {
                return privObjEnum.MoveNext();
            }
            
            public void Reset() {
                privObjEnum.Reset();
            }
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class WmiValueConverter : System.ComponentModel.TypeConverter {
        
        private System.ComponentModel.TypeConverter baseConverter;
        
        private System.Type baseType;
        
        public WmiValueConverter(System.Type type) {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            baseType = type;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            return baseConverter.CanConvertFrom(context, destinationType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            return baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            return baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            return baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return baseConverter.GetCreateInstanceSupported(context);
        }
        
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar) {
            return baseConverter.GetProperties(context, value, attributeVar);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if ((baseType.BaseType == typeof(System.Enum))) {
                if (((value != null) && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) != true))) {
                    return "NULL_ENUM_VALUE" ;
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) 
                        && this.baseType.BaseType == typeof(System.ValueType))) {
                if (((value == null) 
                            && ((context != null) 
                            && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) != true))) {
                    return "" ;
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) != true)) {
                return "" ;
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
    
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class WmiPropertyBag {
        
        private System.Management.ManagementBaseObject privObj;

        public WmiPropertyBag(System.Management.ManagementBaseObject obj) {
            privObj = obj;
        }
    }
}

internal partial class WmiObjectWrapper11
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void Initialize()
    {
        privateIsBound = true;
        curObjInited = false;
    }

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("Class name does not match.");
        }

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new WmiPropertyBag(privateLateBoundObject);
        activeBaseObject = privateLateBoundObject;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private static string ConstructPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path);
}
