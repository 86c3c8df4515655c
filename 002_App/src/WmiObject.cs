using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObject : Component
{
    private static ManagementScope managementScope;
    private WmiEmbeddedObject systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiObject()
    {
        InitializeObject(null, null, null);
    }

    public WmiObject(string key1, string key2, string key3, string key4, string key5, string key6)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key1, key2, key3, key4, key5, key6)), null);
    }

    public WmiObject(ManagementScope scope, string key1, string key2, string key3, string key4, string key5, string key6)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(key1, key2, key3, key4, key5, key6)), null);
    }

    public WmiObject(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObject(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    public WmiObject(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObject(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public WmiObject(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new WmiEmbeddedObject(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiObject(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new WmiEmbeddedObject(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class WmiObjectCollection : ICollection
    {
        private ManagementObjectCollection collection;

        public WmiObjectCollection(ManagementObjectCollection collection)
        {
            this.collection = collection;
        }

        public int Count => collection.Count;

        public bool IsSynchronized => collection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObject((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(collection.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current => new WmiObject((ManagementObject)enumerator.Current);

            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                enumerator.Reset();
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiEmbeddedObject
    {
        private ManagementBaseObject managementObject;

        public WmiEmbeddedObject(ManagementBaseObject managementObject)
        {
            this.managementObject = managementObject;
        }
    }

    public sealed class WmiValueConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public WmiValueConverter(Type baseType)
        {
            baseConverter = TypeDescriptor.GetConverter(baseType);
            this.baseType = baseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return baseConverter.CreateInstance(context, propertyValues);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }

                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return ResourceStrings.GetString(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiObject
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WmiEmbeddedObject(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string key1, string key2, string key3, string key4, string key5, string key6)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "1", key1, "2", key2, "3", key3, "4", key4, "5", key5, "6", key6);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
