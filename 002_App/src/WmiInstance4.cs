#pragma warning disable
/// <remarks>
/// NOTE: This file has been automatically generated using
/// mgmtclassgen.exe from Microsoft.
/// </remarks>
[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiInstance4 : System.ComponentModel.Component
{
    
    //Private management scope field
    private static System.Management.ManagementScope? statMgmtScope;
    
    //ManagementSystemProperties:
    private EmbeddedObject? privateSystemProperties;
    
    private System.Management.ManagementObject? lateBoundObject;
    
    private bool autoCommit;
    
    private System.Management.ManagementBaseObject? embeddedObj;
    
    private System.Management.ManagementBaseObject? curObj;
    
    private bool isEmbedded;
    #region Class Constructors
    
    public WmiInstance4() : 
            this(null, null, null)
    {
    }
    
    public WmiInstance4(string path) : 
            this(null, new System.Management.ManagementPath(CreateWmiPath(path)!), null)
    {
    }
    
    public WmiInstance4(System.Management.ManagementScope mgmtScope, string path) : 
            this(mgmtScope, new System.Management.ManagementPath(CreateWmiPath(path)!), null)
    {
    }
    
    public WmiInstance4(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
            this(null, path, getOptions)
    {
    }
    
    public WmiInstance4(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) : 
            this(mgmtScope, path, null)
    {
    }
    
    public WmiInstance4(System.Management.ManagementPath path) : 
            this(null, path, null)
    {
    }
    
    public WmiInstance4(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }
    
    public WmiInstance4(System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            privateSystemProperties = new EmbeddedObject(lateBoundObject);
            curObj = lateBoundObject;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }
    
    public WmiInstance4(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new EmbeddedObject(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }
    #endregion
    
    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter
    {
        
        // Private storage of TypeConverter to which most calls will be forwarded
        private System.ComponentModel.TypeConverter baseConverter;
        
        // Private storage of the the wmi class Type passed in the Constructor
        private System.Type srcType;
        
        public DelegatingTypeConverter(System.Type srcType)
        {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(srcType);
            this.srcType = srcType;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Type? destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }
        
        public override object? CreateInstance(System.ComponentModel.ITypeDescriptorContext? context, System.Collections.IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        /// <inheritdoc cref="TypeConverter.GetProperties(ITypeDescriptorContext?,object,Attribute[])" />
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext? context, object value, System.Attribute[]? attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }
        
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }
        
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }
        
        public override object? ConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, System.Type destinationType)
        {
            if ((this.srcType.BaseType == typeof(System.Enum)))
            {
                if (((value != null) 
                            && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value is null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return ResourceStrings.GetString(114825743);
                }
                else
                {
                    return this.baseConverter.ConvertTo(context, culture, value, destinationType);
                }
            }
            else
            {
                if (((this.srcType == typeof(bool)) 
                            && (this.srcType.BaseType == typeof(System.ValueType))))
                {
                    if (((value is null) 
                                && ((context != null) 
                                && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                    {
                        return string.Empty;
                    }
                    return this.baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                else
                {
                    if (((context != null) 
                                && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                    {
                        return string.Empty;
                    }
                    return this.baseConverter.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
    }
    
    // Helper class to represent the EmbeddedObject/collection item
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedObject
    {
        private System.Management.ManagementBaseObject privateObject;
        
        public EmbeddedObject(System.Management.ManagementBaseObject obj)
        {
            privateObject = obj;
        }
    }

    #region  signature for strongly typed class
    public sealed class WmiInstanceCollection : System.Collections.ICollection
    {
        private System.Management.ManagementObjectCollection privColObj;
        
        public WmiInstanceCollection(System.Management.ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }
        
        public int Count
        {
            get
            {
                return privColObj.Count;
            }
        }
        
        public bool IsSynchronized
        {
            get
            {
                return privColObj.IsSynchronized;
            }
        }
        
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        
        public void CopyTo(System.Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (int i = 0; i <= (array.Length - 1); i = (i + 1))
            {
                array.SetValue(new WmiInstance4((System.Management.ManagementObject)(array.GetValue(i)!)), i);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiInstanceEnumerator(privColObj.GetEnumerator());
        }
        public sealed class WmiInstanceEnumerator : System.Collections.IEnumerator
        {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;
            
            public WmiInstanceEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }
            
            public object Current
            {
                get
                {
                    return new WmiInstance4(((System.Management.ManagementObject)(privObjEnum.Current)));
                }
            }
            
            public bool MoveNext()
            {
                return privObjEnum.MoveNext();
            }
            
            public void Reset()
            {
                privObjEnum.Reset();
            }
        }
    }

    #endregion
}
#pragma warning restore

internal partial class WmiInstance4
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_TimeSyncComponentSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("Class name does not match.");
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new EmbeddedObject(lateBoundObject);
        curObj = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string CreateWmiPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", path);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => curObj;
}
