using System;
using System.Collections.Generic;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Runtime.Versioning;
using DiscUtils;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using System.Security.Cryptography.Pkcs;
using System.Collections;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper4 : Component
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ObjectHolder
    {
        private readonly ManagementBaseObject baseObject;

        public ObjectHolder(ManagementBaseObject source)
        {
            baseObject = source;
        }
    }

    public sealed class ManagementObjectWrapperCollection : ICollection, IEnumerable
    {
        public sealed class ManagementObjectWrapperEnumerator : IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public ManagementObjectWrapperEnumerator(ManagementObjectCollection.ManagementObjectEnumerator source)
            {
                enumerator = source;
            }

            public object Current
            {
                get { return new ManagementObjectWrapper4((ManagementObject)enumerator.Current); }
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

        private readonly ManagementObjectCollection collection;

        public ManagementObjectWrapperCollection(ManagementObjectCollection source)
        {
            collection = source;
        }

        public int Count
        {
            get { return collection.Count; }
        }

        public bool IsSynchronized
        {
            get { return collection.IsSynchronized; }
        }
        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
                array.SetValue(new ManagementObjectWrapper4((ManagementObject)array.GetValue(i)), i);
        }

        public IEnumerator GetEnumerator()
        {
            return new ManagementObjectWrapperEnumerator(collection.GetEnumerator());
        }
    }

    public sealed class ShouldSerializeTypeConverter : TypeConverter
    {
        private readonly TypeConverter baseConverter;
        private readonly Type baseType;

        public ShouldSerializeTypeConverter(Type type)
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
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return baseConverter.CreateInstance(context, propertyValues);
        }
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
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
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                    return value;
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return ResourceStrings.tds(114825743);
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if ((baseType == typeof(bool)) && baseType.BaseType == typeof(ValueType))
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

    private static ManagementScope staticScope;
    private ObjectHolder systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public ManagementObjectWrapper4()
    {
        InitializeObject((ManagementScope)null, (ManagementPath)null, (ObjectGetOptions)null);
    }

    public ManagementObjectWrapper4(ManagementPath classPath, ManagementPath keyPath)
    {
        InitializeObject((ManagementScope)null, new ManagementPath(ConstructPath(classPath, keyPath)), (ObjectGetOptions)null);
    }

    public ManagementObjectWrapper4(ManagementScope scope, ManagementPath classPath, ManagementPath keyPath)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(classPath, keyPath)), (ObjectGetOptions)null);
    }

    public ManagementObjectWrapper4(ManagementPath path, ObjectGetOptions options)
    {
        InitializeObject((ManagementScope)null, path, options);
    }

    public ManagementObjectWrapper4(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, (ObjectGetOptions)null);
    }

    public ManagementObjectWrapper4(ManagementPath path)
    {
        InitializeObject((ManagementScope)null, path, (ObjectGetOptions)null);
    }

    public ManagementObjectWrapper4(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
    {
        InitializeObject(scope, path, options);
    }

    public ManagementObjectWrapper4(ManagementObject source)
    {
        Initialize();
        if (this.CheckIfProperClass(source))
        {
            lateBoundObject = source;
            systemProperties = new ObjectHolder(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
            throw new ArgumentException(ResourceStrings.tds(114859914));
    }

    public ManagementObjectWrapper4(ManagementBaseObject source)
    {
        Initialize();
        if (this.CheckIfProperClass(source))
        {
            embeddedObject = source;
            systemProperties = new ObjectHolder(source);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
            throw new ArgumentException(ResourceStrings.tds(114859914));
    }
}

internal partial class ManagementObjectWrapper4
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

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new ObjectHolder(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(System.Management.ManagementPath classPath, System.Management.ManagementPath keyPath)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "ClassPath", classPath, "Path", keyPath);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
