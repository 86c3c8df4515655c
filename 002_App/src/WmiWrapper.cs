using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiWrapper : System.ComponentModel.Component
{
    // Private field to hold the WMI namespace in which the class resides.
    private static System.Management.ManagementScope scope;

    private WmiWrapper.EmbeddedObjectHolder systemProperties;

    private System.Management.ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private System.Management.ManagementBaseObject currentObject;
    private bool isEmbedded;
    // Constructors
    public WmiWrapper()
    {
        this.InitializeObject(null, null, null);
    }

    public WmiWrapper(System.Management.ManagementPath path, System.Management.ManagementPath managementPath)
    {
        this.InitializeObject(null, new System.Management.ManagementPath(this.ConstructPath(path, managementPath)), null);
    }

    public WmiWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ManagementPath managementPath)
    {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(this.ConstructPath(path, managementPath)), null);
    }

    public WmiWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(null, path, getOptions);
    }

    public WmiWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        this.InitializeObject(mgmtScope, path, null);
    }

    public WmiWrapper(System.Management.ManagementPath path)
    {
        this.InitializeObject(null, path, null);
    }

    public WmiWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiWrapper(System.Management.ManagementObject theObject)
    {
        this.Initialize();
        if (this.IsProperClass(theObject))
        {
            this.lateBoundObject = theObject;
            this.systemProperties = new WmiWrapper.EmbeddedObjectHolder(this.lateBoundObject);
            this.currentObject = this.lateBoundObject;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiWrapper(System.Management.ManagementBaseObject theObject)
    {
        this.Initialize();
        if (this.IsProperClass(theObject))
        {
            this.embeddedObject = theObject;
            this.systemProperties = new WmiWrapper.EmbeddedObjectHolder(theObject);
            this.currentObject = this.embeddedObject;
            this.isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    // Embedded class to represent WMI system Properties.
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedObjectHolder
    {
        private System.Management.ManagementBaseObject managedObject;

        public EmbeddedObjectHolder(System.Management.ManagementBaseObject ManagedObject)
        {
            this.managedObject = ManagedObject;
        }
    }

    // Enumerator implementation for enumerating instances of the class.
    public sealed class WmiObjectCollection : object, System.Collections.ICollection, System.Collections.IEnumerable
    {
        private System.Management.ManagementObjectCollection objectCollection;

        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection)
        {
            this.objectCollection = objCollection;
        }

        public int Count
        {
            get
            {
                return this.objectCollection.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return this.objectCollection.IsSynchronized;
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
            this.objectCollection.CopyTo(array, index);
            int i = 0;
            for (; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new WmiWrapper(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiWrapper.WmiObjectCollection.WmiObjectEnumerator(this.objectCollection.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : object, System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;

            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnumerator)
            {
                this.objectEnumerator = objEnumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiWrapper(((System.Management.ManagementObject)(this.objectEnumerator.Current)));
                }
            }

            public bool MoveNext()
            {
                return this.objectEnumerator.MoveNext();
            }

            public void Reset()
            {
                this.objectEnumerator.Reset();
            }
        }
    }

    /// <summary>
    /// TypeConverter to handle null values for ValueType properties
    /// </summary>
    public sealed class WmiValueConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public WmiValueConverter(System.Type type)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            return this.baseConverter.CanConvertFrom(context, sourceType);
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

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            return this.baseConverter.GetProperties(context, value, attributes);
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
                if ((value != null && value.GetType() == destinationType))
                {
                    return value;
                }
                if (((value == null)
                            && ((context != null)
                            && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
                {
                    return ResourceStrings.GetString(114825743);
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool))
                        && this.baseType.BaseType == typeof(System.ValueType)))
            {
                if (((value == null)
                            && ((context != null)
                            && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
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
}

internal partial class WmiWrapper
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

        this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.systemProperties = new WmiWrapper.EmbeddedObjectHolder(this.lateBoundObject);
        this.currentObject = this.lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private string ConstructPath(System.Management.ManagementPath path, System.Management.ManagementPath managementPath)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "ManagementPath", managementPath);

    private bool IsProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
