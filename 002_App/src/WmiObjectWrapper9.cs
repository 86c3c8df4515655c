using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper9 : Component
{
    private static ManagementScope? managementScope;
    private WmiObjectWrapper9.WmiPropertyBag? systemProperties;
    private ManagementObject? lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject? embeddedObject;
    private ManagementBaseObject? currentObject;
    private bool isEmbedded;

    public WmiObjectWrapper9()
    {
        InitializeObject(null, null, null);
    }

    public WmiObjectWrapper9(string path)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(path)), null);
    }

    public WmiObjectWrapper9(ManagementScope mgmtScope, string path)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(path)), null);
    }

    public WmiObjectWrapper9(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper9(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper9(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper9(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiObjectWrapper9(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new WmiPropertyBag(lateBoundObject);
            currentObject = lateBoundObject;
            return;
        }
        throw new ArgumentException(ResourceStrings.tds(114859914));
    }

    public WmiObjectWrapper9(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new WmiPropertyBag(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
            return;
        }
        throw new ArgumentException(ResourceStrings.tds(114859914));
    }


    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiPropertyBag
    {
        private ManagementBaseObject? instance;

        public WmiPropertyBag(ManagementBaseObject managedObject)
        {
            instance = managedObject;
        }
    }

    public sealed class WrappedTypeConverter : TypeConverter
    {
        private TypeConverter converter;
        private Type baseType;

        public WrappedTypeConverter(Type type)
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

        public override object CreateInstance(ITypeDescriptorContext? context, IDictionary? dictionary)
        {
            return converter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
        {
            return converter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext? context, object? value, Attribute[]? attributes)
        {
            return converter.GetProperties(context, value!, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return converter.GetPropertiesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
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

    public sealed class WmiObjectCollection : ICollection
    {
        private ManagementObjectCollection baseCollection;

        public WmiObjectCollection(ManagementObjectCollection ManagedObjectCollection)
        {
            baseCollection = ManagedObjectCollection;
        }

        public int Count => baseCollection.Count;

        public bool IsSynchronized => baseCollection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            baseCollection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i += 1)
            {
                array.SetValue(new WmiObjectWrapper9((ManagementObject)array.GetValue(i)!), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(baseCollection.GetEnumerator());
        }


        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator baseEnumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator baseObject)
            {
                baseEnumerator = baseObject;
            }

            public object Current => new WmiObjectWrapper9((ManagementObject)baseEnumerator.Current!);

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}

internal partial class WmiObjectWrapper9
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_EthernetPortAllocationSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.tds(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WmiPropertyBag(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private static string ConstructPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", path);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public System.Management.ManagementScope Scope => lateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => lateBoundObject?.Path;

    public void CommitObject() => lateBoundObject?.Put();

    public static WmiObjectCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));
}
