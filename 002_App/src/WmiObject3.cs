using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObject3 : Component
{
    private static ManagementScope scope;
    private WmiObjectData systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiObject3()
    {
        InitializeObject(null, null, null);
    }

    public WmiObject3(string key)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key)), null);
    }

    public WmiObject3(ManagementScope managementScope, string key)
    {
        InitializeObject(managementScope, new ManagementPath(ConstructPath(key)), null);
    }

    public WmiObject3(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObject3(ManagementScope managementScope, ManagementPath path)
    {
        InitializeObject(managementScope, path, null);
    }

    public WmiObject3(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObject3(ManagementScope managementScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(managementScope, path, getOptions);
    }

    public WmiObject3(ManagementObject managementObject)
    {
        Initialize();
        if (CheckIfProperClass(managementObject))
        {
            lateBoundObject = managementObject;
            systemProperties = new WmiObjectData(lateBoundObject);
            currentObject = lateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public WmiObject3(ManagementBaseObject managementObject)
    {
        Initialize();
        if (CheckIfProperClass(managementObject))
        {
            embeddedObject = managementObject;
            systemProperties = new WmiObjectData(managementObject);
            currentObject = embeddedObject;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public sealed class WmiObjectTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public WmiObjectTypeConverter(Type type)
        {
            baseConverter = TypeDescriptor.GetConverter(type);
            baseType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            => baseConverter.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            => baseConverter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            => baseConverter.ConvertFrom(context, culture, value);

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
            => baseConverter.CreateInstance(context, dictionary);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            => baseConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
            => baseConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            => baseConverter.GetPropertiesSupported(context);

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            => baseConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            => baseConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            => baseConverter.GetStandardValuesSupported(context);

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

    public sealed class WmiObjectCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection collection;

        public WmiObjectCollection(ManagementObjectCollection objectCollection)
        {
            collection = objectCollection;
        }

        public int Count => collection.Count;

        public bool IsSynchronized => collection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObject3((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator() => new WmiObjectEnumerator(collection.GetEnumerator());

        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                enumerator = objectEnumerator;
            }

            public object Current => new WmiObject3((ManagementObject)enumerator.Current);

            public bool MoveNext() => enumerator.MoveNext();

            public void Reset() => enumerator.Reset();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiObjectData
    {
        private ManagementBaseObject managementObject;

        public WmiObjectData(ManagementBaseObject managementObject)
        {
            this.managementObject = managementObject;
        }
    }
}

internal partial class WmiObject3
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_ConcreteJob";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WmiObjectData(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string key)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", key);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public ushort State => (ushort)currentObject["JobState"];

    public ushort ErrorCode => (ushort)currentObject[ResourceStrings.GetString(114861642)];
}
