using System;
using System.ComponentModel;
using System.Management;

[global::System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper2 : System.ComponentModel.Component
{
    private static System.Management.ManagementScope staticScope;

    private WmiObjectWrapper2.WmiPropertyBag properties;

    private System.Management.ManagementObject privateObject;

    private bool autoCommit = false;

    private System.Management.ManagementBaseObject embeddedObject;

    private System.Management.ManagementBaseObject currentObject;

    private bool isEmbedded = false;

    public WmiObjectWrapper2()
    {
        this.InitializeObject(null, null, null);
    }

    public WmiObjectWrapper2(System.Management.ManagementPath firstKey, System.Management.ManagementPath secondKey)
    {
        this.InitializeObject(null,
            new System.Management.ManagementPath(this.ConstructPath(firstKey, secondKey)), null);
    }

    public WmiObjectWrapper2(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath firstKey,
        System.Management.ManagementPath secondKey)
    {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(this.ConstructPath(firstKey, secondKey)), null);
    }

    public WmiObjectWrapper2(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(null, path, getOptions);
    }

    public WmiObjectWrapper2(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        this.InitializeObject(mgmtScope, path, null);
    }

    public WmiObjectWrapper2(System.Management.ManagementPath path)
    {
        this.InitializeObject(null, path, null);
    }

    public WmiObjectWrapper2(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path,
        System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiObjectWrapper2(System.Management.ManagementObject theObject)
    {
        this.Initialize();
        if (this.CheckIfProperClass(theObject))
        {
            this.privateObject = theObject;
            this.properties = new WmiObjectWrapper2.WmiPropertyBag(this.privateObject);
            this.currentObject = this.privateObject;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiObjectWrapper2(System.Management.ManagementBaseObject theObject)
    {
        this.Initialize();
        if (this.CheckIfProperClass(theObject))
        {
            this.embeddedObject = theObject;
            this.properties = new WmiObjectWrapper2.WmiPropertyBag(theObject);
            this.currentObject = this.embeddedObject;
            this.isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class WmiPropertyBag
    {
        private System.Management.ManagementBaseObject managementObject;

        public WmiPropertyBag(System.Management.ManagementBaseObject managedObject)
        {
            this.managementObject = managedObject;
        }

    }

    public sealed class WmiObjectCollection : System.Collections.ICollection
    {
        private System.Management.ManagementObjectCollection objects;

        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection)
        {
            this.objects = objCollection;
        }

        public int Count
        {
            get
            {
                WmiObjectWrapper2.WmiObjectCollection collection = this;
                return collection.objects.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                WmiObjectWrapper2.WmiObjectCollection collection = this;
                return collection.objects.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                WmiObjectWrapper2.WmiObjectCollection collection = this;
                return collection;
            }
        }

        public void CopyTo(System.Array array, int index)
        {
            this.objects.CopyTo(array, index);
            for (int position = 0; position < array.Length; position++)
            {
                array.SetValue(new WmiObjectWrapper2((System.Management.ManagementObject)array.GetValue(position)), position);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            WmiObjectWrapper2.WmiObjectCollection collection = this;
            return new WmiObjectWrapper2.WmiObjectCollection.WmiObjectEnumerator(collection.objects.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                this.enumerator = objEnum;
            }

            public object Current
            {
                get
                {
                    WmiObjectWrapper2.WmiObjectCollection.WmiObjectEnumerator self = this;
                    WmiObjectWrapper2 current = new WmiObjectWrapper2((System.Management.ManagementObject)self.enumerator.Current);
                    return current;
                }
            }

            public bool MoveNext()
            {
                WmiObjectWrapper2.WmiObjectCollection.WmiObjectEnumerator self = this;
                return self.enumerator.MoveNext();
            }

            public void Reset()
            {
                WmiObjectWrapper2.WmiObjectCollection.WmiObjectEnumerator self = this;
                self.enumerator.Reset();
            }
        }

    }

    public sealed class WmiValueConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public WmiValueConverter(System.Type inBaseType)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(inBaseType);
            this.baseType = inBaseType;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context,
            System.Collections.IDictionary dictionary)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(
            System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            return converter.baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            WmiObjectWrapper2.WmiValueConverter converter = this;
            if (converter.baseType.BaseType == typeof(System.Enum))
            {
                if (value != null && value.GetType() == destinationType)
                    return value;
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return ResourceStrings.GetString(114825743);
                return converter.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (converter.baseType == typeof(bool) && converter.baseType.BaseType == typeof(System.ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return string.Empty;
                return converter.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                return string.Empty;
            return converter.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiObjectWrapper2
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }

        this.privateObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.properties = new WmiObjectWrapper2.WmiPropertyBag(this.privateObject);
        this.currentObject = this.privateObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private string ConstructPath(System.Management.ManagementPath firstKey, System.Management.ManagementPath secondKey)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "FirstKey", firstKey, "SecondKey", secondKey);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
