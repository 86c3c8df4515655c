using System;
using System.ComponentModel;
using System.Management;
using System.Windows.Controls;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementWrapper2 : System.ComponentModel.Component
{
    private static global::System.Management.ManagementScope staticScope;

    private ManagementWrapper2.ObjectHolder systemProperties;

    private global::System.Management.ManagementObject lateBoundObject;

    private bool autoCommit;

    private global::System.Management.ManagementBaseObject embeddedObject;

    private global::System.Management.ManagementBaseObject currentObject;

    private bool isEmbedded;

    public ManagementWrapper2()
    {
        this.InitializeObject(((global::System.Management.ManagementScope)(null)), ((global::System.Management.ManagementPath)(null)), ((global::System.Management.ObjectGetOptions)(null)));
    }

    public ManagementWrapper2(string keyValue)
    {
        this.InitializeObject(((global::System.Management.ManagementScope)(null)), new global::System.Management.ManagementPath(BuildPath(keyValue)), ((global::System.Management.ObjectGetOptions)(null)));
    }

    public ManagementWrapper2(global::System.Management.ManagementScope scope, string keyValue)
    {
        this.InitializeObject(scope, new global::System.Management.ManagementPath(BuildPath(keyValue)), ((global::System.Management.ObjectGetOptions)(null)));
    }

    public ManagementWrapper2(global::System.Management.ManagementPath path, global::System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(((global::System.Management.ManagementScope)(null)), path, getOptions);
    }

    public ManagementWrapper2(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath path)
    {
        this.InitializeObject(scope, path, ((global::System.Management.ObjectGetOptions)(null)));
    }

    public ManagementWrapper2(global::System.Management.ManagementPath path)
    {
        this.InitializeObject(((global::System.Management.ManagementScope)(null)), path, ((global::System.Management.ObjectGetOptions)(null)));
    }

    public ManagementWrapper2(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath path, global::System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(scope, path, getOptions);
    }

    public ManagementWrapper2(global::System.Management.ManagementObject source)
    {
        this.InitializeDefaults();
        if ((this.IsMatchingClass(source) == true))
        {
            this.lateBoundObject = source;
            this.systemProperties = new ManagementWrapper2.ObjectHolder(lateBoundObject);
            this.currentObject = lateBoundObject;
        }
        else
        {
            throw new global::System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public ManagementWrapper2(global::System.Management.ManagementBaseObject source)
    {
        this.InitializeDefaults();
        if ((this.IsMatchingClass(source) == true))
        {
            this.embeddedObject = source;
            this.systemProperties = new ManagementWrapper2.ObjectHolder(source);
            this.currentObject = embeddedObject;
            this.isEmbedded = true;
        }
        else
        {
            throw new global::System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private global::System.Type baseType;

        public DelegatingTypeConverter(global::System.Type type)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType)
        {
            return this.baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType)
        {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, global::System.Collections.IDictionary propertyValues)
        {
            return this.baseConverter.CreateInstance(context, propertyValues);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }

        public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, global::System.Attribute[] attributeFilter)
        {
            return this.baseConverter.GetProperties(context, value, attributeFilter);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetPropertiesSupported(context);
        }

        public override global::System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if ((this.baseType.BaseType == typeof(System.Enum)))
            {
                if (((value != null) 
                            && (value.GetType() == destinationType)))
                {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return ResourceStrings.GetString(114825743);
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) 
                        && (this.baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return string.Empty;
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return string.Empty;
            }
            return this.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

    [global::System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ObjectHolder
    {
        private global::System.Management.ManagementBaseObject baseObject;

        public ObjectHolder(global::System.Management.ManagementBaseObject source)
        {
            this.baseObject = source;
        }
    }

    public sealed class WmiObjectCollection : global::System.Collections.ICollection
    {
        private global::System.Management.ManagementObjectCollection objectCollection;

        public WmiObjectCollection(global::System.Management.ManagementObjectCollection collection)
        {
            this.objectCollection = collection;
        }

        public int Count
        {
            get
            {
                return this.objectCollection.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return this.objectCollection.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public void CopyTo(global::System.Array array, int index)
        {
            this.objectCollection.CopyTo(array, index);
            for (int i = 0; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new ManagementWrapper2(((global::System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public global::System.Collections.IEnumerator GetEnumerator()
        {
            return new ManagementWrapper2.WmiObjectCollection.WmiObjectEnumerator(objectCollection.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : global::System.Collections.IEnumerator
        {
            private global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator innerEnumerator;

            public WmiObjectEnumerator(global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.innerEnumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new ManagementWrapper2(((global::System.Management.ManagementObject)(innerEnumerator.Current)));
                }
            }

            public bool MoveNext()
            {
                return this.innerEnumerator.MoveNext();
            }

            public void Reset()
            {
                this.innerEnumerator.Reset();
            }
        }
    }

    public enum AccessRight
    {
        Unknown0 = 0,

        Allow = 1,

        Deny = 2,

        NULL_ENUM_VALUE = 3,
    }

    public enum Direction
    {
        Unknown0 = 0,

        Incoming = 1,

        Outgoing = 2,

        NULL_ENUM_VALUE = 3,
    }
}

internal partial class ManagementWrapper2
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeDefaults();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new global::System.ArgumentException(ResourceStrings.GetString(114859914));
        }

        this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.systemProperties = new ManagementWrapper2.ObjectHolder(lateBoundObject);
        this.currentObject = lateBoundObject;
    }

    private void InitializeDefaults()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string BuildPath(string keyValue)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Value", keyValue);

    private bool IsMatchingClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
