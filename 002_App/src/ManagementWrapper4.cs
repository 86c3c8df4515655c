using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementWrapper4 : Component
{
    private static ManagementScope staticScope;

    private ExpandableProperties properties;

    private ManagementObject lateBoundObject;

    private bool autoCommit;

    private ManagementBaseObject embeddedObject;

    private ManagementBaseObject currentObject;

    private bool isEmbedded;

    public ManagementWrapper4()
    {
        InitializeObject(null, null, null);
    }

    public ManagementWrapper4(string firstKey, string secondKey)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    public ManagementWrapper4(ManagementScope scope, string firstKey, string secondKey)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(firstKey, secondKey)), null);
    }

    public ManagementWrapper4(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public ManagementWrapper4(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    public ManagementWrapper4(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public ManagementWrapper4(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public ManagementWrapper4(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            properties = new ExpandableProperties(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException("Class name does not match.");
        }
    }

    public ManagementWrapper4(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            properties = new ExpandableProperties(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException("Class name does not match.");
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableProperties
    {
        private readonly ManagementBaseObject baseObject;

        public ExpandableProperties(ManagementBaseObject managementObject)
        {
            baseObject = managementObject;
        }
    }

    public sealed class ObjectCollection : ICollection, IEnumerable
    {
        private readonly ManagementObjectCollection collection;

        public ObjectCollection(ManagementObjectCollection objectCollection)
        {
            collection = objectCollection;
        }

        public int Count => collection.Count;

        public bool IsSynchronized => collection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            for (int num = 0; num < array.Length; num++)
            {
                array.SetValue(new ManagementWrapper4((ManagementObject)array.GetValue(num)), num);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new ObjectEnumerator(collection.GetEnumerator());
        }

        public sealed class ObjectEnumerator : IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public ObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                enumerator = objectEnumerator;
            }

            public object Current
            {
                get
                {
                    return new ManagementWrapper4((ManagementObject)(object)enumerator.Current);
                }
            }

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

    public sealed class DelegatingTypeConverter : TypeConverter
    {
        private readonly TypeConverter baseConverter;

        private readonly Type baseType;

        public DelegatingTypeConverter(Type type)
        {
            baseConverter = TypeDescriptor.GetConverter(type);
            baseType = type;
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
            => baseConverter.GetProperties(context, value, attributes);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            => baseConverter.GetPropertiesSupported(context);

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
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
}

internal partial class ManagementWrapper4
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_VirtualEthernetSwitch";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException("Class name does not match.");
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        properties = new ExpandableProperties(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string firstKey, string secondKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "CreationClassName", firstKey, "Name", secondKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public System.Management.ManagementScope Scope => lateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => lateBoundObject?.Path;

    public void CommitObject() => lateBoundObject?.Put();

    public static ObjectCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));

    public string adio => (string)currentObject[ResourceStrings.GetString(114863977)];

    public string Name => (string)currentObject["Name"];
}
