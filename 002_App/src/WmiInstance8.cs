using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance8 : Component
{
    private static ManagementScope scope;
    private WmiObjectHolder systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiInstance8()
    {
        InitializeObject(null, null, null);
    }

    public WmiInstance8(string key)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key)), null);
    }

    public WmiInstance8(ManagementScope managementScope, string key)
    {
        InitializeObject(managementScope, new ManagementPath(ConstructPath(key)), null);
    }

    public WmiInstance8(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiInstance8(ManagementScope managementScope, ManagementPath path)
    {
        InitializeObject(managementScope, path, null);
    }

    public WmiInstance8(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiInstance8(ManagementScope managementScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(managementScope, path, getOptions);
    }

    public WmiInstance8(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new WmiObjectHolder(lateBoundObject);
            currentObject = lateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.tds(114859914));
    }

    public WmiInstance8(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new WmiObjectHolder(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.tds(114859914));
    }

    public sealed class WmiInstanceCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection objectCollection;

        public WmiInstanceCollection(ManagementObjectCollection objCollection)
        {
            objectCollection = objCollection;
        }

        public int Count => objectCollection.Count;

        public bool IsSynchronized => objectCollection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            objectCollection.CopyTo(array, index);
            for (var i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiInstance8((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator() => new WmiInstanceEnumerator(objectCollection.GetEnumerator());

        public sealed class WmiInstanceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;

            public WmiInstanceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                objectEnumerator = objEnum;
            }

            public object Current => new WmiInstance8((ManagementObject)objectEnumerator.Current);

            public bool MoveNext() => objectEnumerator.MoveNext();

            public void Reset() => objectEnumerator.Reset();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiObjectHolder
    {
        private ManagementBaseObject managementObject;

        public WmiObjectHolder(ManagementBaseObject managedObject)
        {
            managementObject = managedObject;
        }
    }

    public sealed class WmiValueConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public WmiValueConverter(Type type)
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

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
            => baseConverter.CreateInstance(context, propertyValues);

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
                    return ResourceStrings.tds(114825743);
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

internal partial class WmiInstance8
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.tds(114859914));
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

    private static string ConstructPath(string key)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Key", key);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
