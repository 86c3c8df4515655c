#pragma warning disable 1591

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class AlternateInstanceWrapper : System.ComponentModel.Component
{

    private static System.Management.ManagementScope statMgmtScope = null;

    private AlternateSystemProperties? PrivateLateBoundObject;

    private System.Management.ManagementObject? currentObject = null;

    private bool isEmbedded = false;

    private System.Management.ManagementBaseObject? embeddedObject = null;

    private System.Management.ManagementBaseObject? hostObject = null;

    private bool isWrappingHost = false;

    // Default constructor
    public AlternateInstanceWrapper()
    {
        this.InitializeObject(null, null, null);
    }

    public AlternateInstanceWrapper(string? deviceName, string? Geometry, string? DiskSize, string? Data)
    {
        InitializeObject(null, new System.Management.ManagementPath(AlternateInstanceWrapper.ConstructPath(deviceName, Geometry, DiskSize, Data)), null);
    }

    public AlternateInstanceWrapper(System.Management.ManagementScope? mgmtScope, string? deviceName, string? Geometry, string? DiskSize, string? Data)
    {
        InitializeObject(mgmtScope, new System.Management.ManagementPath(AlternateInstanceWrapper.ConstructPath(deviceName, Geometry, DiskSize, Data)), null);
    }

    public AlternateInstanceWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public AlternateInstanceWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public AlternateInstanceWrapper(System.Management.ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public AlternateInstanceWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public AlternateInstanceWrapper(System.Management.ManagementObject theObject)
    {
        this.InitializePrivateLateBoundObject();
        if (CheckIfProperClass(theObject))
        {
            this.currentObject = theObject;
            this.PrivateLateBoundObject = new AlternateSystemProperties(this.currentObject);
            this.hostObject = this.currentObject;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }

    public AlternateInstanceWrapper(System.Management.ManagementBaseObject theObject)
    {
        this.InitializePrivateLateBoundObject();
        if (CheckIfProperClass(theObject))
        {
            this.PrivateLateBoundObject = new AlternateSystemProperties(theObject);
            this.embeddedObject = theObject;
            this.hostObject = this.embeddedObject;
            this.isWrappingHost = true;
            return;
        }
        throw new System.ArgumentException("Class name does not match.");
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class AlternateSystemProperties
    {

        private System.Management.ManagementBaseObject wrappingObject;

        public AlternateSystemProperties(System.Management.ManagementBaseObject wrappingObject)
        {
            this.wrappingObject = wrappingObject;
        }

    }

    // ManagementObject collection class
    public sealed class AlternateInstanceCollection : System.Collections.ICollection
    {

        private System.Management.ManagementObjectCollection privColObj;

        public AlternateInstanceCollection(System.Management.ManagementObjectCollection objCollection)
        {
            this.privColObj = objCollection;
        }

        #region ICollection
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
            for (nCtr = 0; nCtr < array.Length; nCtr++)
            {
                array.SetValue(new AlternateInstanceWrapper(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }

        #endregion

        #region IEnumerable
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new AlternateInstanceEnumerator(this.privColObj.GetEnumerator());
        }

        public sealed class AlternateInstanceEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum) : System.Collections.IEnumerator
        {

            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum = objEnum;

            public object Current
            {
                get
                {
                    return new AlternateInstanceWrapper(((System.Management.ManagementObject)(this.privObjEnum.Current)));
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
        #endregion

    }

    public sealed class AlternateValueConverter : System.ComponentModel.TypeConverter
    {

        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public AlternateValueConverter(System.Type baseType)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(baseType);
            this.baseType = baseType;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Type srcType)
        {
            return this.baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Type destinationType)
        {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value)
        {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object? CreateInstance(System.ComponentModel.ITypeDescriptorContext? context, System.Collections.IDictionary? dictionary)
        {
            return this.baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection? GetProperties(System.ComponentModel.ITypeDescriptorContext? context, object? value, System.Attribute?[]? attributeVar)
        {
            return this.baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection? GetStandardValues(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValuesSupported(context);
        }

        public override object? ConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, System.Type? destinationType)
        {
            if ((this.baseType.BaseType == typeof(System.Enum)))
            {
                if (((value != null)
                            && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null)
                            && (context != null)))
                {
                    if (!context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                    {
                        return "NULL_ENUM_VALUE";
                    }
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType!);
            }
            else
            {
                if (((this.baseType == typeof(bool))
                            && (this.baseType.BaseType == typeof(System.ValueType))))
                {
                    if (((value == null)
                                && (context != null)))
                    {
                        if (!context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                        {
                            return "";
                        }
                    }
                    return this.baseConverter.ConvertTo(context, culture, value, destinationType!);
                }
                if (((context != null)
                            && (!context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))))
                {
                    return "";
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType!);
            }
        }

    }
}
#pragma warning restore 1591

internal partial class AlternateInstanceWrapper
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializePrivateLateBoundObject();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("Class name does not match.");
        }

        this.currentObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.PrivateLateBoundObject = new AlternateSystemProperties(this.currentObject);
        this.hostObject = this.currentObject;
    }

    private void InitializePrivateLateBoundObject()
    {
        isEmbedded = true;
        isWrappingHost = false;
    }

    private static string ConstructPath(string deviceName, string Geometry, string DiskSize, string Data)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "DeviceName", deviceName, "Geometry", Geometry, "DiskSize", DiskSize, "Data", Data);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
