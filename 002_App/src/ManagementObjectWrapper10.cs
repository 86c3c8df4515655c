using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper10 : Component
{
    private static ManagementScope? statmgmtScope;

    private WrappedPropertyBag? systemProperties;

    private ManagementObject? privateLateBoundObject;

    private bool AutoCommitProp;

    private ManagementBaseObject? embeddedObj;

    private ManagementBaseObject? curObj;

    private bool isEmbedded;

    public ManagementObjectWrapper10()
    {
        InitializeObject(null, null, null);
    }

    public ManagementObjectWrapper10(ManagementPath? path, ObjectGetOptions? getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public ManagementObjectWrapper10(ManagementScope? mgmtScope, ManagementPath? path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public ManagementObjectWrapper10(ManagementPath? path)
    {
        InitializeObject(null, path, null);
    }

    public ManagementObjectWrapper10(ManagementScope? mgmtScope, ManagementPath? path, ObjectGetOptions? getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    /// <param name="theGenObj">WMI object to be encapsulated</param>
    public ManagementObjectWrapper10(ManagementObject? theGenObj)
    {
        InitializeObject();
        if (CheckIfProperClass(theGenObj))
        {
            privateLateBoundObject = theGenObj;
            systemProperties = new WrappedPropertyBag(privateLateBoundObject);
            curObj = privateLateBoundObject;
            return;
        }
        throw new ArgumentException("Class is not derived from Win32_PortableDevice");
    }

    /// <param name="theGenObj">Embedded WMI object to be encapsulated</param>
    public ManagementObjectWrapper10(ManagementBaseObject? theGenObj)
    {
        InitializeObject();
        if (CheckIfProperClass(theGenObj))
        {
            embeddedObj = theGenObj;
            systemProperties = new WrappedPropertyBag(theGenObj);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }
        throw new ArgumentException("Class is not derived from Win32_PortableDevice");
    }

    //Enumerator implementation for enabling foreach
    public sealed class ManagementObjectCollectionWrapper : System.Collections.ICollection
    {
        private ManagementObjectCollection privColObj;

        public ManagementObjectCollectionWrapper(ManagementObjectCollection? objCollection)
        {
            privColObj = objCollection!;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (int i = 0;
                i < array.Length;
                i++)
            {
                array.SetValue(new ManagementObjectWrapper10((ManagementObject?)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumeratorWrapper(privColObj.GetEnumerator());
        }

        public sealed class ManagementObjectEnumeratorWrapper : System.Collections.IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator privObjEnumerator;

            public ManagementObjectEnumeratorWrapper(ManagementObjectCollection.ManagementObjectEnumerator objEnumerator)
            {
                privObjEnumerator = objEnumerator;
            }

            public object Current => new ManagementObjectWrapper10((ManagementObject?)privObjEnumerator.Current);

            public bool MoveNext()
            {
                return privObjEnumerator.MoveNext();
            }

            public void Reset()
            {
                privObjEnumerator.Reset();
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WrappedPropertyBag
    {
        private ManagementBaseObject? embeddedObj;

        /// <param name="theGenObj">WMI object to be encapsulated</param>
        public WrappedPropertyBag(ManagementBaseObject? theGenObj)
        {
            embeddedObj = theGenObj;
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class DelegatingTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;

        private Type baseType;

        public DelegatingTypeConverter(Type inBaseType)
        {
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object? value)
        {
            return baseConverter.ConvertFrom(context, culture, value!);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
        {
            return baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value?.GetType() == destinationType)
                {
                    return value;
                }
                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return "NULL_ENUM_VALUE";
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value is null && context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context is not null && !context.PropertyDescriptor!.ShouldSerializeValue(context.Instance!))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context!, culture, value, destinationType);
        }
    }
}

internal static class EmptyArray<T>
{
    public static readonly T[] Empty = System.Array.Empty<T>();
}

internal partial class ManagementObjectWrapper10
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException("Class is not derived from Win32_PortableDevice");
        }

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WrappedPropertyBag(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void InitializeObject()
    {
        AutoCommitProp = true;
        isEmbedded = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
