[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper : System.ComponentModel.Component
{
    private static System.Management.ManagementScope staticScope;
    private ObjectHolder PrivateLateBoundObject;
    private System.Management.ManagementObject theObject;
    private bool isEmbedded;
    private System.Management.ManagementBaseObject embeddedObj;
    private System.Management.ManagementBaseObject curObj;
    private bool isPutOnUpdate;
    public WmiObjectWrapper()
    {
        Initialize(null, null, null);
    }
    public WmiObjectWrapper(string keyChain) : 
            base()
    {
        Initialize(null, new System.Management.ManagementPath(PreProcessPath(keyChain)), null);
    }
    public WmiObjectWrapper(System.Management.ManagementScope mgmtScope, string path) : 
            base()
    {
        Initialize(mgmtScope, new System.Management.ManagementPath(PreProcessPath(path)), null);
    }
    public WmiObjectWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions objOptions) : 
            base()
    {
        Initialize(null, path, objOptions);
    }
    public WmiObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) : 
            base()
    {
        Initialize(mgmtScope, path, null);
    }
    public WmiObjectWrapper(System.Management.ManagementPath path) : 
            base()
    {
        Initialize(null, path, null);
    }
    public WmiObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions objOptions) : 
            base()
    {
        Initialize(mgmtScope, path, objOptions);
    }
    public WmiObjectWrapper(System.Management.ManagementObject theObject) : 
            base()
    {
        Initialize();
        if ((CheckIfProperClass(theObject) == true))
        {
            this.theObject = theObject;
            PrivateLateBoundObject = new ObjectHolder(this.theObject);
            curObj = this.theObject;
        }
        else
        {
            throw new System.ArgumentException("Class name does not match.");
        }
    }
    public WmiObjectWrapper(System.Management.ManagementBaseObject theObject) : 
            base()
    {
        Initialize();
        if ((CheckIfProperClass(theObject) == true))
        {
            embeddedObj = theObject;
            PrivateLateBoundObject = new ObjectHolder(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException("Class name does not match.");
        }
    }

    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ObjectHolder
    {
        private System.Management.ManagementBaseObject baseObject;
        public ObjectHolder(System.Management.ManagementBaseObject baseObject)
        {
            this.baseObject = baseObject;
        }
    }

    // TypeConverter to handle null values for ValueType
    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;
        private System.Type baseType;
        public DelegatingTypeConverter(System.Type inBaseType)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(inBaseType);
            this.baseType = inBaseType;
        }
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType)
        {
            return this.baseConverter.CanConvertFrom(context, srcType);
        }
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }
        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            return this.baseConverter.CreateInstance(context, dictionary);
        }
        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar)
        {
            return this.baseConverter.GetProperties(context, value, attributeVar);
        }
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetPropertiesSupported(context);
        }
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValues(context);
        }
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValuesSupported(context);
        }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if ((this.baseType.BaseType == typeof(System.Enum)))
            {
                if (((value != null) 
                            && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return "NULL_ENUM_VALUE";
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) 
                        && (this.baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return string.Empty;
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return string.Empty;
            }
            return this.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

    public sealed class WmiObjectCollection : System.Collections.ICollection
    {
        private System.Management.ManagementObjectCollection privColObj;
        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection)
        {
            this.privColObj = objCollection;
        }
        public int Count
        {
            get
            {
                return this.privColObj.Count;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return this.privColObj.IsSynchronized;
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
            this.privColObj.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; (nCtr < array.Length); nCtr = (nCtr + 1))
            {
                array.SetValue(new WmiObjectWrapper(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(this.privColObj.GetEnumerator());
        }
        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;
            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                this.privObjEnum = objEnum;
            }
            public object Current
            {
                get
                {
                    return new WmiObjectWrapper(((System.Management.ManagementObject)(this.privObjEnum.Current)));
                }
            }
            public bool MoveNext()
            {
                return this.privObjEnum.MoveNext();
            }
            public void Reset()
            {
                this.privObjEnum.Reset();
            }
        }
    }
}

internal partial class WmiObjectWrapper
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_ProcessorSettingData";

    private void Initialize(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("Class name does not match.");
        }

        this.theObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        PrivateLateBoundObject = new ObjectHolder(this.theObject);
        curObj = this.theObject;
    }

    private void Initialize()
    {
        isEmbedded = false;
        isPutOnUpdate = true;
    }

    private static string PreProcessPath(string keyChain)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyChain);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => curObj;

    public System.Management.ManagementScope Scope => theObject?.Scope;

    public System.Management.ManagementPath GetPath() => theObject?.Path;

    public void CommitObject() => theObject?.Put();
}
