using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance5 : Component
{
    private static ManagementScope? staticScope;
    private WmiEmbeddedObject? systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    // Constructor for utility class
    public WmiInstance5()
    {
        InitializeObject(null, null, null);
    }

    // Constructor taking a path and path
    public WmiInstance5(ManagementPath firstKey, ManagementPath secondKey)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    // Constructor taking a scope, path and path
    public WmiInstance5(ManagementScope scope, ManagementPath firstKey, ManagementPath secondKey)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    // Constructor taking a path, options
    public WmiInstance5(ManagementPath path, ObjectGetOptions? getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    // Constructor taking a scope, path
    public WmiInstance5(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    // Constructor taking a path
    public WmiInstance5(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    // Constructor taking a scope, path, options
    public WmiInstance5(ManagementScope? scope, ManagementPath path, ObjectGetOptions? getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    // Constructor building from a wbem object
    public WmiInstance5(ManagementObject theObject)
    {
        Initialize();
        // Check if this object is of the correct type
        if (CheckIfProperClass(theObject))
        {
            this.lateBoundObject = theObject;
            this.systemProperties = new WmiEmbeddedObject(this.lateBoundObject);
            this.currentObject = this.lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    // Constructor building from a Property Bag Only object
    public WmiInstance5(ManagementBaseObject theObject)
    {
        Initialize();
        // Check if this object is of the correct type
        if (CheckIfProperClass(theObject))
        {
            this.embeddedObject = theObject;
            this.systemProperties = new WmiEmbeddedObject(theObject);
            this.currentObject = this.embeddedObject;
            this.isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    // Typed wrapper around a ManagementObjectCollection.
    public sealed class WmiInstanceCollection : ICollection
    {
        private ManagementObjectCollection collection;

        // Constructor
        public WmiInstanceCollection(ManagementObjectCollection objectCollection)
        {
            this.collection = objectCollection;
        }

        // Count property
        public int Count
        {
            get
            {
                return this.collection.Count;
            }
        }

        // IsSynchronized property
        public bool IsSynchronized
        {
            get
            {
                return this.collection.IsSynchronized;
            }
        }

        // SyncRoot property
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        // CopyTo method
        public void CopyTo(Array array, int index)
        {
            this.collection.CopyTo(array, index);
            int i = 0;
            for (; i < array.Length; i += 1)
            {
                array.SetValue(new WmiInstance5((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiInstanceEnumerator(this.collection.GetEnumerator());
        }

        public sealed class WmiInstanceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiInstanceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                this.enumerator = objectEnumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiInstance5((ManagementObject)this.enumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return this.enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiEmbeddedObject
    {
        private ManagementBaseObject managementObject;

        public WmiEmbeddedObject(ManagementBaseObject baseObject)
        {
            this.managementObject = baseObject;
        }
    }

    public sealed class DelegatingTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public DelegatingTypeConverter(Type type)
        {
            this.baseConverter = TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            return this.baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object? CreateInstance(ITypeDescriptorContext? context, IDictionary propertyValues)
        {
            return this.baseConverter.CreateInstance(context, propertyValues);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext? context, object value, Attribute[]? attributes)
        {
            return this.baseConverter.GetProperties(context, value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
        {
            return this.baseConverter.GetStandardValuesSupported(context);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (this.baseType.BaseType == typeof(Enum))
            {
                if (value?.GetType() == destinationType)
                {
                    return value;
                }

                if (value is null && context is not null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance!))
                {
                    return ResourceStrings.GetString(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value is null && context is not null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance!))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context is not null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance!))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiInstance5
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

        this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.systemProperties = new WmiEmbeddedObject(this.lateBoundObject);
        this.currentObject = this.lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(System.Management.ManagementPath firstKey, System.Management.ManagementPath secondKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "FirstKey", firstKey, "SecondKey", secondKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
