using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper3 : Component
{
    private static ManagementScope? statMgmtScope;
    private ExpandableWrapper? privateSystemProperties;
    private ManagementObject? privateLateBoundObject;
    private bool autoCommitProp;
    private ManagementBaseObject? embeddedObj;
    private ManagementBaseObject? curObj;
    private bool isEmbedded;

    public WmiObjectWrapper3()
    {
        InitializeObject(null, null, null);
    }

    public WmiObjectWrapper3(string firstKey, string secondKey, string thirdKey, string fourthKey)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }

    public WmiObjectWrapper3(ManagementScope mgmtScope, string firstKey, string secondKey, string thirdKey, string fourthKey)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(firstKey, secondKey, thirdKey, fourthKey)), null);
    }

    public WmiObjectWrapper3(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper3(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper3(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiObjectWrapper3(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiObjectWrapper3(ManagementObject theObject)
    {
        Initialize();

        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            privateSystemProperties = new ExpandableWrapper(privateLateBoundObject);
            curObj = privateLateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiObjectWrapper3(ManagementBaseObject theObject)
    {
        Initialize();

        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new ExpandableWrapper(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class WmiObjectCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection privColObj;

        public WmiObjectCollection(ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            privColObj.CopyTo(array, index);

            for (var i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObjectWrapper3((ManagementObject)array.GetValue(i)!), i);
            }
        }

        public IEnumerator GetEnumerator() => new WmiObjectEnumerator(privColObj.GetEnumerator());

        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new WmiObjectWrapper3((ManagementObject)privObjEnum.Current);

            public bool MoveNext() => privObjEnum.MoveNext();

            public void Reset() => privObjEnum.Reset();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableWrapper
    {
        private ManagementBaseObject privateLateBoundObject;

        public ExpandableWrapper(ManagementBaseObject managedObject)
        {
            privateLateBoundObject = managedObject;
        }
    }

    public sealed class DelegatingTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public DelegatingTypeConverter(Type inBaseType)
        {
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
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

internal partial class WmiObjectWrapper3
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
        privateSystemProperties = new ExpandableWrapper(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void Initialize()
    {
        autoCommitProp = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string firstKey, string secondKey, string thirdKey, string fourthKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "FirstKey", firstKey, "SecondKey", secondKey, "ThirdKey", thirdKey, "FourthKey", fourthKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
