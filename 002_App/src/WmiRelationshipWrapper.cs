using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiRelationshipWrapper : Component
{
    private static ManagementScope? isManagementScope;
    private RelationshipPropertyBag? systemProperties;
    private ManagementObject? privateLateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject? embeddedObject;
    private ManagementBaseObject? currentObject;
    private bool isEmbedded;

    public WmiRelationshipWrapper()
    {
        InitializeObject(null, null, null);
    }

    public WmiRelationshipWrapper(ManagementPath firstKey, ManagementPath secondKey)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    public WmiRelationshipWrapper(ManagementScope mgmtScope, ManagementPath firstKey, ManagementPath secondKey)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    public WmiRelationshipWrapper(ManagementPath? path, ObjectGetOptions? getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiRelationshipWrapper(ManagementScope mgmtScope, ManagementPath? path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiRelationshipWrapper(ManagementPath? path)
    {
        InitializeObject(null, path, null);
    }

    public WmiRelationshipWrapper(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions? getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiRelationshipWrapper(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            systemProperties = new RelationshipPropertyBag(privateLateBoundObject);
            currentObject = privateLateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.tds(114859914));
    }

    public WmiRelationshipWrapper(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new RelationshipPropertyBag(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
            return;
        }
        throw new ArgumentException(ResourceStrings.tds(114859914));
    }


    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class RelationshipPropertyBag
    {
        private ManagementBaseObject? instance;

        public RelationshipPropertyBag(ManagementBaseObject? managedObject)
        {
            instance = managedObject;
        }
    }

    public sealed class WrappedRelationshipConverter : TypeConverter
    {
        private TypeConverter converter;
        private Type baseType;

        public WrappedRelationshipConverter(Type type)
        {
            converter = TypeDescriptor.GetConverter(type);
            baseType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            return converter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        {
            return converter.CanConvertTo(context, destinationType);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value)
        {
            return converter.ConvertFrom(context, culture, value);
        }

        public override object? CreateInstance(ITypeDescriptorContext? context, IDictionary? dictionary)
        {
            return converter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
        {
            return converter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext? context, object value, Attribute[]? attributes)
        {
            return converter.GetProperties(context, value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return converter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context)
        {
            return converter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
        {
            return converter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
        {
            return converter.GetStandardValuesSupported(context);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }

                if (value == null && context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
                {
                    return ResourceStrings.tds(114825743);
                }

                return converter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
                {
                    return string.Empty;
                }

                return converter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance))
            {
                return string.Empty;
            }
            return converter.ConvertTo(context, culture, value, destinationType);
        }
    }

    public sealed class WmiRelationshipCollection : ICollection
    {
        private System.Management.ManagementObjectCollection baseCollection;

        public WmiRelationshipCollection(System.Management.ManagementObjectCollection? collection)
        {
            baseCollection = collection!;
        }

        public int Count { get => baseCollection.Count; }

        public bool IsSynchronized { get => baseCollection.IsSynchronized; }

        public object SyncRoot { get => this; }

        public void CopyTo(Array? array, int index)
        {
            baseCollection.CopyTo(array!, index);
            int i = 0;
            while (i < array!.Length)
            {
                array.SetValue(new WmiRelationshipWrapper((ManagementObject)array.GetValue(i)!), i);
                i += 1;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiRelationshipEnumerator(baseCollection.GetEnumerator());
        }

        public sealed class WmiRelationshipEnumerator : IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator baseObject;

            public WmiRelationshipEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator baseObject)
            {
                this.baseObject = baseObject;
            }

            public object Current { get => new WmiRelationshipWrapper((ManagementObject)baseObject.Current); }

            public bool MoveNext()
            {
                return baseObject.MoveNext();
            }

            public void Reset()
            {
                baseObject.Reset();
            }
        }
    }
}

internal partial class WmiRelationshipWrapper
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

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new RelationshipPropertyBag(privateLateBoundObject);
        currentObject = privateLateBoundObject;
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
