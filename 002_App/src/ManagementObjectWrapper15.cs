#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper15 : System.ComponentModel.Component
{
    private static System.Management.ManagementScope statMgmtScope = null;
    
    private ManagementObjectHolder privateSystemProperties = null;
    
    private System.Management.ManagementObject priv_ManagementObject;
    
    private bool isSystemObject = false;
    
    private System.Management.ManagementBaseObject embeddedObj;
    
    private System.Management.ManagementBaseObject curObj;
    
    private bool isEmbedded = false;
    
    public ManagementObjectWrapper15() : 
            this(null, null, null)
    {
    }
    
    public ManagementObjectWrapper15(string keyName) : 
            this(null, new System.Management.ManagementPath(ConstructPath(keyName)), null)
    {
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementScope mgmtScope, string keyName) : 
            this(mgmtScope, new System.Management.ManagementPath(ConstructPath(keyName)), null)
    {
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
            this(null, path, getOptions)
    {
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) : 
            this(mgmtScope, path, null)
    {
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementPath path) : 
            this(null, path, null)
    {
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
            base()
    {
        InitializeObject(mgmtScope, path, getOptions);
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            priv_ManagementObject = theObject;
            privateSystemProperties = new ManagementObjectHolder(priv_ManagementObject);
            curObj = priv_ManagementObject;
            return;
        }
        throw new System.ArgumentException(ResourceStrings.GetString(114859914));
    }
    
    public ManagementObjectWrapper15(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new ManagementObjectHolder(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }
        throw new System.ArgumentException(ResourceStrings.GetString(114859914));
    }
    
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ManagementObjectHolder
    {
        private System.Management.ManagementBaseObject embeddedObj;
        
        public ManagementObjectHolder(System.Management.ManagementBaseObject embeddedObj)
        {
            this.embeddedObj = embeddedObj;
        }
    }
    
    public sealed class ManagementObjectList : System.Collections.ICollection, System.Collections.IEnumerable
    {
        private System.Management.ManagementObjectCollection priv_colObjects;
        
        public ManagementObjectList(System.Management.ManagementObjectCollection objCollection)
        {
            priv_colObjects = objCollection;
        }
        
        public int Count
        {
            get
            {
                return priv_colObjects.Count;
            }
        }
        
        public bool IsSynchronized
        {
            get
            {
                return priv_colObjects.IsSynchronized;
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
            priv_colObjects.CopyTo(array, index);
            int i = 0;
            for (i = 0; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new ManagementObjectWrapper15(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new ManagementObjectWrapperEnumerator(priv_colObjects.GetEnumerator());
        }
        
        public sealed class ManagementObjectWrapperEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator priv_ObjEnum;
            
            public ManagementObjectWrapperEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                priv_ObjEnum = objEnum;
            }
            
            public object Current
            {
                get
                {
                    return new ManagementObjectWrapper15(((System.Management.ManagementObject)(priv_ObjEnum.Current)));
                }
            }
            
            public bool MoveNext()
            {
                return priv_ObjEnum.MoveNext();
            }
            
            public void Reset()
            {
                priv_ObjEnum.Reset();
            }
        }
    }
    
    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter srcConv;
        
        private System.Type baseType;
        
        public DelegatingTypeConverter(System.Type srcType)
        {
            srcConv = System.ComponentModel.TypeDescriptor.GetConverter(srcType);
            baseType = srcType;
        }
        
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType)
        {
            return srcConv.CanConvertFrom(context, srcType);
        }
        
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            return srcConv.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
        {
            return srcConv.ConvertFrom(context, info, value);
        }
        
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            return srcConv.CreateInstance(context, dictionary);
        }
        
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return srcConv.GetCreateInstanceSupported(context);
        }
        
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, Attribute[] attributeVars)
        {
            return srcConv.GetProperties(context, value, attributeVars);
        }
        
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return srcConv.GetPropertiesSupported(context);
        }
        
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            return srcConv.GetStandardValues(context);
        }
        
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return srcConv.GetStandardValuesExclusive(context);
        }
        
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return srcConv.GetStandardValuesSupported(context);
        }
        
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value, System.Type destType)
        {
            if ((baseType.BaseType == typeof(System.Enum)))
            {
                if (((value != null) 
                            && (value.GetType() == destType)))
                {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))))
                {
                    return ResourceStrings.GetString(114825743);
                }
                return srcConv.ConvertTo(context, info, value, destType);
            }
            if (((baseType == typeof(bool)) 
                        && (baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null) 
                            && ((context != null) 
                            && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))))
                {
                    return string.Empty;
                }
                return srcConv.ConvertTo(context, info, value, destType);
            }
            if (((context != null) 
                        && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
            {
                return string.Empty;
            }
            return srcConv.ConvertTo(context, info, value, destType);
        }
    }
}

internal partial class ManagementObjectWrapper15
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_MemorySettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }

        priv_ManagementObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new ManagementObjectHolder(priv_ManagementObject);
        curObj = priv_ManagementObject;
    }

    private void Initialize()
    {
        isSystemObject = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyName)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyName);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => curObj;

    public System.Management.ManagementScope Scope => priv_ManagementObject?.Scope;

    public System.Management.ManagementPath GetPath() => priv_ManagementObject?.Path;

    public void CommitObject() => priv_ManagementObject?.Put();
}
