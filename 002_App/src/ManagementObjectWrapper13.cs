using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper13 : Component
{
    private static ManagementScope statMgmtScope;
    private ObjectHolder privateSystemProperties;
    private ManagementObject privateLateBoundObject;
    private bool autoCommitProp;
    private ManagementBaseObject embeddedObj;
    private ManagementBaseObject curObj;
    private bool isEmbedded;

    public ManagementObjectWrapper13()
    {
        InitializeObject(null, null, null);
    }

    public ManagementObjectWrapper13(string keyValue)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(keyValue)), null);
    }

    public ManagementObjectWrapper13(ManagementScope mgmtScope, string keyValue)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyValue)), null);
    }

    public ManagementObjectWrapper13(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public ManagementObjectWrapper13(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public ManagementObjectWrapper13(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public ManagementObjectWrapper13(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public ManagementObjectWrapper13(ManagementObject theObject)
    {
        Initialize();

        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            privateSystemProperties = new ObjectHolder(privateLateBoundObject);
            curObj = privateLateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public ManagementObjectWrapper13(ManagementBaseObject theObject)
    {
        Initialize();

        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new ObjectHolder(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ObjectHolder
    {
        private ManagementBaseObject lateBoundObject;

        public ObjectHolder(ManagementBaseObject managedObject)
        {
            lateBoundObject = managedObject;
        }
    }

    public sealed class ManagementObjectCollectionWrapper : ICollection, IEnumerable
    {
        private ManagementObjectCollection collection;

        public ManagementObjectCollectionWrapper(ManagementObjectCollection objCollection)
        {
            collection = objCollection;
        }

        public int Count => collection.Count;

        public bool IsSynchronized => collection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);

            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new ManagementObjectWrapper13((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator() => new ManagementObjectEnumeratorWrapper(collection.GetEnumerator());

        public sealed class ManagementObjectEnumeratorWrapper : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public ManagementObjectEnumeratorWrapper(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                enumerator = objEnum;
            }

            public object Current => new ManagementObjectWrapper13((ManagementObject)enumerator.Current);

            public bool MoveNext() => enumerator.MoveNext();

            public void Reset() => enumerator.Reset();
        }
    }

    public sealed class ManagedTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public ManagedTypeConverter(Type inBaseType)
        {
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) => baseConverter.CanConvertFrom(context, srcType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => baseConverter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => baseConverter.ConvertFrom(context, culture, value);

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary) => baseConverter.CreateInstance(context, dictionary);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) => baseConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar) => baseConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => baseConverter.GetPropertiesSupported(context);

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => baseConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => baseConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => baseConverter.GetStandardValuesSupported(context);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value?.GetType() == destinationType)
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

internal partial class ManagementObjectWrapper13
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_SyntheticEthernetPortSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new ObjectHolder(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void Initialize()
    {
        autoCommitProp = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyValue)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyValue);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => curObj;

    public System.Management.ManagementScope Scope => privateLateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => privateLateBoundObject?.Path;

    public void CommitObject() => privateLateBoundObject?.Put();

    public static ManagementObjectCollectionWrapper GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));

    public string acij => (string)curObj[ResourceStrings.GetString(114863977)];
}
