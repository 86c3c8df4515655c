using System.CodeDom.Compiler;
using System.ComponentModel;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper12 : System.ComponentModel.Component
{
    private static System.Management.ManagementScope? s_ManagementScope;

    private WmiObjectHolder? systemProperties;

    private System.Management.ManagementObject? lateBoundObject;

    private bool autoCommit;

    private System.Management.ManagementBaseObject? embeddedObject;

    private System.Management.ManagementBaseObject? currentObject;

    private bool isEmbedded;

    public WmiObjectWrapper12()
    {
        InitializeObject(null, null, null);
    }

    public WmiObjectWrapper12(string keyDeviceID, string keyDriveLetter, string keyDriveNumber, string keyPartitionNumber)
    {
        InitializeObject(null, new System.Management.ManagementPath(ConstructPath(keyDeviceID, keyDriveLetter, keyDriveNumber, keyPartitionNumber)), null);
    }

    public WmiObjectWrapper12(System.Management.ManagementScope mgmtScope, string keyDeviceID, string keyDriveLetter, string keyDriveNumber, string keyPartitionNumber)
    {
        InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(keyDeviceID, keyDriveLetter, keyDriveNumber, keyPartitionNumber)), null);
    }

    public WmiObjectWrapper12(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper12(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper12(System.Management.ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper12(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiObjectWrapper12(System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new WmiObjectHolder(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new System.ArgumentException("The object is not of the expected class.");
        }
    }

    public WmiObjectWrapper12(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new WmiObjectHolder(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException("The object is not of the expected class.");
        }
    }

    public sealed class WmiObjectCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        private System.Management.ManagementObjectCollection privColObj;

        public WmiObjectCollection(System.Management.ManagementObjectCollection coll)
        {
            privColObj = coll;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(System.Array array, int index)
        {
            privColObj.CopyTo(array, index);

            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObjectWrapper12((System.Management.ManagementObject)array.GetValue(i)!), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(privColObj.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new WmiObjectWrapper12((System.Management.ManagementObject)privObjEnum.Current);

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

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class WmiObjectHolder
    {
        private System.Management.ManagementBaseObject managementObject;

        public WmiObjectHolder(System.Management.ManagementBaseObject theObject)
        {
            managementObject = theObject;
        }
    }

    public sealed class WrappingTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public WrappingTypeConverter(System.Type inBaseType)
        {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Type? destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value)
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

        public override System.ComponentModel.PropertyDescriptorCollection? GetProperties(System.ComponentModel.ITypeDescriptorContext? context, object value, System.Attribute[]? attributeVar)
        {
            return baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext? context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection? GetStandardValues(System.ComponentModel.ITypeDescriptorContext? context)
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
            if (baseType.BaseType == typeof(System.Enum))
            {
                if (value is not null && value.GetType() == destinationType)
                {
                    return value;
                }

                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return "(null)";
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(System.ValueType))
            {
                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiObjectWrapper12
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope? mgmtScope, System.Management.ManagementPath? path, System.Management.ObjectGetOptions? getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException("The object is not of the expected class.");
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WmiObjectHolder(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyDeviceID, string keyDriveLetter, string keyDriveNumber, string keyPartitionNumber)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "DeviceID", keyDeviceID, "DriveLetter", keyDriveLetter, "DriveNumber", keyDriveNumber, "PartitionNumber", keyPartitionNumber);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
