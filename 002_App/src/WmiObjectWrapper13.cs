using System;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper13 : System.ComponentModel.Component
{
    // Private property to hold the WMI namespace in which the class resides.
    private static ManagementScope statMgmtScope;

    private ObjectProperties PrivateSystemProperties;

    // Underlying lateBound WMI object.
    private ManagementObject ManagingObject;

    // Member variable to store the 'automatic committed' flag value.
    private bool AutoCommitProp;

    // Private variable to hold the embedded property representing the instance.
    private ManagementBaseObject embeddedObj;

    // The current WMI object used
    private ManagementBaseObject curObj;

    // Flag to indicate if the instance is an embedded object.
    private bool isEmbedded;

    // Below are different overloads of constructors to initialize an instance of the class with a WMI object.
    public WmiObjectWrapper13()
    {
        InitializeObject(null, null, null);
    }

    public WmiObjectWrapper13(string keyDeviceObject)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(keyDeviceObject)), null);
    }

    public WmiObjectWrapper13(ManagementScope mgmtScope, string keyDeviceObject)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyDeviceObject)), null);
    }

    public WmiObjectWrapper13(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper13(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper13(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper13(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiObjectWrapper13(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass((ManagementBaseObject)theObject))
        {
            ManagingObject = theObject;
            PrivateSystemProperties = new ObjectProperties(ManagingObject);
            curObj = ManagingObject;
        }
        else
        {
            throw new System.ArgumentException();
        }
    }

    public WmiObjectWrapper13(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            PrivateSystemProperties = new ObjectProperties(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ManagingObject?.Dispose();
        }
    }

    public override string ToString()
    {
        string name = Caption ?? Name;
        return name + ResourceStrings.GetString(115031916) + DeviceObject + ResourceStrings.GetString(114899351);
    }

    public sealed class ObjectCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        private ManagementObjectCollection privColObj;

        public ObjectCollection(ManagementObjectCollection collObject)
        {
            privColObj = collObject;
        }

        public int Count
        {
            get
            {
                return privColObj.Count;
            }
        }

        // Property returns a value indicating if the collection is synchronized
        public bool IsSynchronized
        {
            get
            {
                return privColObj.IsSynchronized;
            }
        }

        // Property returns the root collection
        public object SyncRoot => this;

        // Method copies the collection into an array.
        public void CopyTo(System.Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i++)
            {
                array.SetValue(new WmiObjectWrapper13(((ManagementObject)(array.GetValue(i)))), i);
            }
        }

        // Property returns an enumerator to the collection.
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new ObjectEnumerator(privColObj.GetEnumerator());
        }

        public sealed class ObjectEnumerator : System.Collections.IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator privPhSensingFanEnumerator;

            public ObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                privPhSensingFanEnumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return (new WmiObjectWrapper13(((ManagementObject)(privPhSensingFanEnumerator.Current))));
                }
            }

            // Move to next item.
            public bool MoveNext()
            {
                return privPhSensingFanEnumerator.MoveNext();
            }

            // Move to the start of the collection.
            public void Reset()
            {
                privPhSensingFanEnumerator.Reset();
            }
        }
    }

    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ObjectProperties
    {
        private ManagementBaseObject PrivateLateBoundObject;

        public ObjectProperties(ManagementBaseObject theObject)
        {
            PrivateLateBoundObject = theObject;
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class ExpandableConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private Type enumType;

        public ExpandableConverter(Type type)
        {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            enumType = type;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, Attribute[] attributeVar)
        {
            return baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((this.enumType.BaseType == typeof(System.Enum)))
            {
                if ((value != null && value.GetType() == destinationType))
                {
                    return value;
                }
                if (((value == null)
                            && ((context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return "NULL_ENUM_VALUE";
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.enumType == typeof(bool))
                        && (this.enumType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null)
                            && ((context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return System.String.Empty;
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null)
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return System.String.Empty;
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiObjectWrapper13
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException();
        }

        ManagingObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        PrivateSystemProperties = new ObjectProperties(ManagingObject);
        curObj = ManagingObject;
    }

    private void Initialize()
    {
        AutoCommitProp = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyDeviceObject)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "DeviceObject", keyDeviceObject);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public string Caption => (string)curObj["Caption"];

    public string Name => (string)curObj["Name"];

    public string DeviceObject => (string)curObj["DeviceObject"];

    /// <summary>
    /// Path of the object, as a resource that a virtual machine's drive can be pointed at.
    /// </summary>
    public string abnv => ManagingObject.Path.Path;

    public static ObjectCollection GetInstances(ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));
}
