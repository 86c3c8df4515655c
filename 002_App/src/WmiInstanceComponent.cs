[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiInstanceComponent : System.ComponentModel.Component
{
    // Private property to hold the WMI namespace in which the class resides.
    private static System.Management.ManagementScope statMgmtScope;

    private EmbeddedInstanceHolder systemProperties;

    private System.Management.ManagementObject lateBoundObject;

    private bool autoCommit;

    private System.Management.ManagementBaseObject embeddedObject;

    private System.Management.ManagementBaseObject currentObject;

    private bool isEmbedded;

    public WmiInstanceComponent()
        : this((System.Management.ManagementScope)null, (System.Management.ManagementPath)null, (System.Management.ObjectGetOptions)null)
    {
    }

    // ManagementPath CTORs

    public WmiInstanceComponent(
        System.Management.ManagementPath path,
        System.Management.ManagementPath contextPath)
        : this((System.Management.ManagementScope)null, new System.Management.ManagementPath(MergePathsAndKeys(path, contextPath)), (System.Management.ObjectGetOptions)null)
    {
    }

    public WmiInstanceComponent(
        System.Management.ManagementScope mgmtScope,
        System.Management.ManagementPath contextPath,
        System.Management.ManagementPath path)
        : this(mgmtScope, new System.Management.ManagementPath(MergePathsAndKeys(contextPath, path)), (System.Management.ObjectGetOptions)null)
    {
    }

    public WmiInstanceComponent(
        System.Management.ManagementPath path,
        System.Management.ObjectGetOptions? options)
        : this((System.Management.ManagementScope)null, path, options)
    {
    }

    public WmiInstanceComponent(
        System.Management.ManagementScope mgmtScope,
        System.Management.ManagementPath path)
        : this(mgmtScope, path, (System.Management.ObjectGetOptions)null)
    {
    }

    public WmiInstanceComponent(System.Management.ManagementPath path)
        : this((System.Management.ManagementScope)null, path, (System.Management.ObjectGetOptions)null)
    {
    }

    public WmiInstanceComponent(System.Management.ManagementScope mgmtScope,
        System.Management.ManagementPath path,
        System.Management.ObjectGetOptions? options)
    {
        Initialize(mgmtScope, path, options);
    }

    // ManagementObject CTOR
    public WmiInstanceComponent(System.Management.ManagementObject theObject)
    {
        Initialize();
        // Check that the object is a valid class instance
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new EmbeddedInstanceHolder(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    // ManagementBaseObject CTOR
    public WmiInstanceComponent(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new EmbeddedInstanceHolder(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class WmiInstanceCollection : System.Collections.ICollection
    {
        private System.Management.ManagementObjectCollection objectCollection;

        public WmiInstanceCollection(System.Management.ManagementObjectCollection rhs)
        {
            objectCollection = rhs;
        }

        public int Count
        {
            get
            {
                return objectCollection.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return objectCollection.IsSynchronized;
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
            objectCollection.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0;
            (nCtr < array.Length);
            nCtr = (nCtr + 1))
            {
                array.SetValue(new WmiInstanceComponent((System.Management.ManagementObject)array.GetValue(nCtr)), nCtr);
                continue;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiInstanceEnumerator(objectCollection.GetEnumerator());
        }

        public sealed class WmiInstanceEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;

            public WmiInstanceEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                objectEnumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiInstanceComponent((System.Management.ManagementObject)objectEnumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return objectEnumerator.MoveNext();
            }

            public void Reset()
            {
                objectEnumerator.Reset();
            }
        }
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedInstanceHolder
    {
        private System.Management.ManagementBaseObject managementData;

        //Constructor
        public EmbeddedInstanceHolder(System.Management.ManagementBaseObject ManagementData)
        {
            managementData = ManagementData;
        }
    }

    public sealed class WmiInstanceTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        //Constructor
        public WmiInstanceTypeConverter(System.Type type)
        {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            baseType = type;
        }

        public override bool CanConvertFrom(
            System.ComponentModel.ITypeDescriptorContext? context,
            System.Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(
            System.ComponentModel.ITypeDescriptorContext? context,
            System.Type? destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(
            System.ComponentModel.ITypeDescriptorContext? context,
            System.Globalization.CultureInfo? culture,
            object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object? CreateInstance(
            System.ComponentModel.ITypeDescriptorContext? context,
            System.Collections.IDictionary? dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(
            System.ComponentModel.ITypeDescriptorContext context,
            object value,
            System.Attribute[]? attributes)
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

        public override object ConvertTo(
            System.ComponentModel.ITypeDescriptorContext? context,
            System.Globalization.CultureInfo? culture,
            object? value,
            System.Type destinationType)
        {
            if (baseType.BaseType == typeof(System.Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }

                if (value == null && context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)
                {
                    return ResourceStrings.GetString(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(System.ValueType))
            {
                if (value == null && context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiInstanceComponent
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void Initialize(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new EmbeddedInstanceHolder(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string MergePathsAndKeys(System.Management.ManagementPath path, System.Management.ManagementPath contextPath)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "ContextPath", contextPath);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
