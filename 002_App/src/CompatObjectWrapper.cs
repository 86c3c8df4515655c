using Microsoft.Management.Infrastructure;
using System;
using System.Collections.Generic;
using System.Management;

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class CompatObjectWrapper : System.ComponentModel.Component
{
    private static System.Management.ManagementScope statMgmtScope;

    private CompatEmbeddedObject privateLateBoundObject;

    private System.Management.ManagementObject currentObject;

    private bool isPathSet;

    private System.Management.ManagementBaseObject currentBaseObject;

    private System.Management.ManagementBaseObject currentClass;

    private bool isEmbedded;

    // Default constructor
    public CompatObjectWrapper()
    {
        this.InitializeObject(null, null, null);
    }

    // Construct an object given its key value
    public CompatObjectWrapper(string keyValue)
    {
        this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath(keyValue)), null);
    }

    public CompatObjectWrapper(System.Management.ManagementScope mgmtScope, string keyValue)
    {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(keyValue)), null);
    }

    public CompatObjectWrapper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(null, path, getOptions);
    }

    public CompatObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        this.InitializeObject(mgmtScope, path, null);
    }

    public CompatObjectWrapper(System.Management.ManagementPath path)
    {
        this.InitializeObject(null, path, null);
    }

    public CompatObjectWrapper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(mgmtScope, path, getOptions);
    }

    // Constructor for initializing an object given a ManagementObject
    public CompatObjectWrapper(System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            currentObject = theObject;
            privateLateBoundObject = new CompatEmbeddedObject(currentObject);
            currentClass = currentObject;
            return;
        }
        throw new System.ArgumentException();
    }

    // Constructor for initializing an object given a ManagementBaseObject
    public CompatObjectWrapper(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            currentBaseObject = theObject;
            privateLateBoundObject = new CompatEmbeddedObject(theObject);
            currentClass = currentBaseObject;
            isEmbedded = true;
            return;
        }
        throw new System.ArgumentException();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            currentObject?.Dispose();
        }
    }

    public sealed class CompatTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public CompatTypeConverter(System.Type typeParam)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(typeParam);
            this.baseType = typeParam;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            return baseConverter.CanConvertFrom(context, destinationType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (baseType.BaseType == typeof(System.Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return "NULL_ENUM_VALUE";
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (baseType == typeof(bool) && baseType.BaseType == typeof(System.ValueType))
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

    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class CompatEmbeddedObject
    {
        private System.Management.ManagementBaseObject embeddedObj;

        public CompatEmbeddedObject(System.Management.ManagementBaseObject privObj)
        {
            embeddedObj = privObj;
        }
    }

    public sealed class CompatObjectCollection : System.Collections.ICollection
    {
        private System.Management.ManagementObjectCollection privColObj;

        public CompatObjectCollection(System.Management.ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(System.Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new CompatObjectWrapper((System.Management.ManagementObject)array.GetValue(i)), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new CompatObjectEnumerator(privColObj.GetEnumerator());
        }

        public sealed class CompatObjectEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public CompatObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new CompatObjectWrapper((System.Management.ManagementObject)privObjEnum.Current);

            public bool MoveNext()
            {
                return privObjEnum.MoveNext();
            }

            public void Reset()
            {
                privObjEnum.Reset();
            }
        }
    }
}

internal partial class CompatObjectWrapper
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException();
        }

        currentObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateLateBoundObject = new CompatEmbeddedObject(currentObject);
        currentClass = currentObject;
    }

    private void Initialize()
    {
        isPathSet = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyValue)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Value", keyValue);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
