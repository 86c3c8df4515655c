using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance7 : Component
{
    private static ManagementScope statMgmtScope;

    private WrappedObject privateSystemProperties;

    private ManagementObject privateLateBoundObject;

    private bool autoCommitProp;

    private ManagementBaseObject embeddedObj;

    private ManagementBaseObject curObj;

    private bool isEmbedded;

    public WmiInstance7()
    {
        InitializeObject(null, null, null);
    }

    public WmiInstance7(string key1, string key2, string key3, string key4)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiInstance7(ManagementScope mgmtScope, string key1, string key2, string key3, string key4)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiInstance7(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiInstance7(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiInstance7(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiInstance7(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiInstance7(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            privateSystemProperties = new WrappedObject(privateLateBoundObject);
            curObj = privateLateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public WmiInstance7(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new WrappedObject(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public sealed class InstanceCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection privColObj;

        public InstanceCollection(ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (var nCtr = 0; nCtr < array.Length; nCtr++)
            {
                array.SetValue(new WmiInstance7((ManagementObject)array.GetValue(nCtr)), nCtr);
            }
        }

        public IEnumerator GetEnumerator() =>
            new InstanceEnumerator(privColObj.GetEnumerator());

        public sealed class InstanceEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public InstanceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new WmiInstance7((ManagementObject)privObjEnum.Current);

            public bool MoveNext() => privObjEnum.MoveNext();

            public void Reset() => privObjEnum.Reset();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WrappedObject
    {
        private ManagementBaseObject privateLateBoundObject;

        public WrappedObject(ManagementBaseObject managedObject)
        {
            privateLateBoundObject = managedObject;
        }
    }

    public sealed class InstanceTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;

        private Type baseType;

        public InstanceTypeConverter(Type inBaseType)
        {
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) =>
            baseConverter.CanConvertFrom(context, srcType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            baseConverter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            baseConverter.ConvertFrom(context, culture, value);

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary) =>
            baseConverter.CreateInstance(context, dictionary);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) =>
            baseConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar) =>
            baseConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) =>
            baseConverter.GetPropertiesSupported(context);

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValuesSupported(context);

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

internal partial class WmiInstance7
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

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new WrappedObject(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void Initialize()
    {
        autoCommitProp = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string key1, string key2, string key3, string key4)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "1", key1, "2", key2, "3", key3, "4", key4);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
