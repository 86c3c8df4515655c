using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

/// <summary>
/// Typed wrapper around a WMI management object.
/// </summary>
[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectComponent2 : Component
{
    private static ManagementScope? staticScope;

    private WmiObjectProperties? systemProperties;

    private ManagementObject? lateBoundObject;

    private bool autoCommit;

    private ManagementBaseObject? embeddedObject;

    private ManagementBaseObject? currentObject;

    private bool isEmbedded;

    public WmiObjectComponent2()
    {
        InitializeObject(null, null, null);
    }

    public WmiObjectComponent2(string key1, string key2, string key3, string key4)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiObjectComponent2(ManagementScope scope, string key1, string key2, string key3, string key4)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiObjectComponent2(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectComponent2(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    public WmiObjectComponent2(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectComponent2(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public WmiObjectComponent2(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new WmiObjectProperties(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    public WmiObjectComponent2(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new WmiObjectProperties(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    /// <summary>
    /// Collection of typed wrappers around management objects.
    /// </summary>
    public sealed class WmiObjectCollection : ICollection, IEnumerable
    {
        private readonly ManagementObjectCollection collection;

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
                array.SetValue(new WmiObjectComponent2((ManagementObject)array.GetValue(i)!), i);
            }
        }

        public IEnumerator GetEnumerator() => new WmiObjectEnumerator(collection.GetEnumerator());

        /// <summary>
        /// Enumerator returning typed wrappers.
        /// </summary>
        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current => new WmiObjectComponent2((ManagementObject)enumerator.Current);

            public bool MoveNext() => enumerator.MoveNext();

            public void Reset() => enumerator.Reset();
        }
    }

    /// <summary>
    /// System properties of a management object.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiObjectProperties
    {
        private readonly ManagementBaseObject managementObject;

        public WmiObjectProperties(ManagementBaseObject managementObject)
        {
            this.managementObject = managementObject;
        }
    }

    /// <summary>
    /// Type converter that delegates to the default converter of a type and shows
    /// unset values as empty.
    /// </summary>
    public sealed class WmiObjectConverter : TypeConverter
    {
        private readonly TypeConverter baseConverter;

        private readonly Type baseType;

        public WmiObjectConverter(Type baseType)
        {
            baseConverter = TypeDescriptor.GetConverter(baseType);
            this.baseType = baseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
            => baseConverter.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
            => baseConverter.CanConvertTo(context, destinationType);

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
            => baseConverter.ConvertFrom(context, culture, value);

        public override object? CreateInstance(ITypeDescriptorContext? context, IDictionary propertyValues)
            => baseConverter.CreateInstance(context, propertyValues);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
            => baseConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext? context, object value, Attribute[]? attributeVar)
            => baseConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
            => baseConverter.GetPropertiesSupported(context);

        public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context)
            => baseConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
            => baseConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
            => baseConverter.GetStandardValuesSupported(context);

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }

                if (value == null && context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return ResourceStrings.tds(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
