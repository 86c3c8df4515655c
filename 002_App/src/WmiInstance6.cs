[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiInstance6 : global::System.ComponentModel.Component
{
    private static global::System.Management.ManagementScope staticManagementScope;

    private ExpandableWmiObject privateSystemProperties;

    private global::System.Management.ManagementObject embeddedObject;

    private bool isEmbedded;

    private global::System.Management.ManagementBaseObject _PrivilegedClassInfo;

    private global::System.Management.ManagementBaseObject classInstance;

    private bool _IsClass;

    public WmiInstance6()
    {
        InitializeObject(null, null, null);
    }

    public WmiInstance6(string firstKey, string secondKey, string thirdKey, string fourthKey)
    {
        InitializeObject(null, new global::System.Management.ManagementPath(CreatePath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }

    public WmiInstance6(global::System.Management.ManagementScope mgmtScope, string firstKey, string secondKey, string thirdKey, string fourthKey)
    {
        InitializeObject(mgmtScope, new global::System.Management.ManagementPath(CreatePath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiInstance6(global::System.Management.ManagementPath ManagementPath, global::System.Management.ObjectGetOptions OptionsParam)
    {
        InitializeObject(null, ManagementPath, OptionsParam);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiInstance6(global::System.Management.ManagementScope ManagementScope, global::System.Management.ManagementPath ManagementPath)
    {
        InitializeObject(ManagementScope, ManagementPath, null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiInstance6(global::System.Management.ManagementPath ManagementPath)
    {
        InitializeObject(null, ManagementPath, null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiInstance6(global::System.Management.ManagementScope ManagementScope, global::System.Management.ManagementPath ManagementPath, global::System.Management.ObjectGetOptions OptionsParam)
    {
        InitializeObject(ManagementScope, ManagementPath, OptionsParam);
    }

    // Constructs a wrapper around a ManagementObject
    public WmiInstance6(global::System.Management.ManagementObject theObject)
    {
        InitializeObject();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            privateSystemProperties = new ExpandableWmiObject(embeddedObject);
            classInstance = embeddedObject;
        }
        else
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }
    }

    // Constructs a wrapper around a ManagementBaseObject
    public WmiInstance6(global::System.Management.ManagementBaseObject theObject)
    {
        InitializeObject();
        if (CheckIfProperClass(theObject))
        {
            _PrivilegedClassInfo = theObject;
            privateSystemProperties = new ExpandableWmiObject(theObject);
            classInstance = _PrivilegedClassInfo;
            _IsClass = true;
        }
        else
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }
    }

    public sealed class WmiInstanceCollection : global::System.Collections.ICollection
    {
        private global::System.Management.ManagementObjectCollection privColObj;

        public WmiInstanceCollection(global::System.Management.ManagementObjectCollection objCollection)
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

        public void CopyTo(global::System.Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new WmiInstance6(((global::System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public global::System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiInstanceEnumerator(privColObj.GetEnumerator());
        }

        public sealed class WmiInstanceEnumerator : global::System.Collections.IEnumerator
        {
            private global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public WmiInstanceEnumerator(global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current
            {
                get
                {
                    return new WmiInstance6(((global::System.Management.ManagementObject)(privObjEnum.Current)));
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

    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ExpandableWmiObject
    {
        private global::System.Management.ManagementBaseObject baseObj;

        public ExpandableWmiObject(global::System.Management.ManagementBaseObject propertyContent)
        {
            baseObj = propertyContent;
        }
    }

    public sealed class WmiTypeConverter : global::System.ComponentModel.TypeConverter
    {
        private global::System.ComponentModel.TypeConverter baseConverter;

        private global::System.Type valueType;

        public WmiTypeConverter(global::System.Type type)
        {
            baseConverter = global::System.ComponentModel.TypeDescriptor.GetConverter(type);
            valueType = type;
        }

        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Collections.IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.ComponentModel.ITypeDescriptorContext context, object value, global::System.Attribute[] attributeVar)
        {
            return baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override global::System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if ((this.valueType.BaseType == typeof(global::System.Enum)))
            {
                if (((value != null)
                            && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null)
                            && (context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return "NULL_ENUM_VALUE";
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((valueType == typeof(bool))
                        && (valueType.BaseType == typeof(global::System.ValueType))))
            {
                if (((value == null)
                            && (context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return "";
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null)
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return "";
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiInstance6
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }

        embeddedObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new ExpandableWmiObject(embeddedObject);
        classInstance = embeddedObject;
    }

    private void InitializeObject()
    {
        isEmbedded = true;
        _IsClass = false;
    }

    private static string CreatePath(string firstKey, string secondKey, string thirdKey, string fourthKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "FirstKey", firstKey, "SecondKey", secondKey, "ThirdKey", thirdKey, "FourthKey", fourthKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
