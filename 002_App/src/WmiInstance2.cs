using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance2 : Component
{
    private static ManagementScope staticScope;
    private WmiInstancePropertyBag properties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiInstance2()
    {
        InitializeObject(null, null, null);
    }

    public WmiInstance2(string key1, string key2, string key3, string key4)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiInstance2(ManagementScope scope, string key1, string key2, string key3, string key4)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiInstance2(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiInstance2(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    public WmiInstance2(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiInstance2(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public WmiInstance2(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            properties = new WmiInstancePropertyBag(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiInstance2(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            properties = new WmiInstancePropertyBag(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class WmiInstanceCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection collection;

        public WmiInstanceCollection(ManagementObjectCollection objectCollection)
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
                array.SetValue(new WmiInstance2((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiInstanceEnumerator(collection.GetEnumerator());
        }

        public sealed class WmiInstanceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiInstanceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                enumerator = objectEnumerator;
            }

            public object Current => new WmiInstance2((ManagementObject)enumerator.Current);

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
    public sealed class WmiInstancePropertyBag
    {
        private ManagementBaseObject baseObject;

        public WmiInstancePropertyBag(ManagementBaseObject managementObject)
        {
            baseObject = managementObject;
        }
    }

    public sealed class WmiInstanceConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;
        private Type baseType;

        public WmiInstanceConverter(Type type) : base()
        {
            baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            baseType = type;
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
            object result = baseConverter.ConvertFrom(context, culture, value);
            return result;
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            object result = baseConverter.CreateInstance(context, dictionary);
            return result;
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            bool result = baseConverter.GetCreateInstanceSupported(context);
            return result;
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection result = baseConverter.GetProperties(context, value, attributes);
            return result;
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            bool result = baseConverter.GetPropertiesSupported(context);
            return result;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            System.ComponentModel.TypeConverter.StandardValuesCollection result = baseConverter.GetStandardValues(context);
            return result;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            bool result = baseConverter.GetStandardValuesExclusive(context);
            return result;
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            bool result = baseConverter.GetStandardValuesSupported(context);
            return result;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                    return value;

                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return ResourceStrings.GetString(114825743);

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return string.Empty;

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                return string.Empty;

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiInstance2
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_DiskDrive";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        properties = new WmiInstancePropertyBag(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string key1, string key2, string key3, string key4)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "CreationClassName", key1, "DeviceID", key2, "SystemCreationClassName", key3, "SystemName", key4);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public System.Management.ManagementScope Scope => lateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => lateBoundObject?.Path;

    public void CommitObject() => lateBoundObject?.Put();

    public static WmiInstanceCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));
}
