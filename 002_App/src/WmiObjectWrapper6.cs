using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using System.Management;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("mgmtclassgen", "")]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
internal sealed partial class WmiObjectWrapper6 : Component
{
    static ManagementScope sharedScope;
    private PropertyBag properties;
    private ManagementObject managementObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;


    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiObjectWrapper6() : this((ManagementScope)null, (ManagementPath)null, (ObjectGetOptions)null) { }
    public WmiObjectWrapper6(string path) : this(null, new ManagementPath(ConstructPath(path)), null) { }
    public WmiObjectWrapper6(ManagementScope scope, string path) : this(scope, new ManagementPath(ConstructPath(path)), null) { }
    public WmiObjectWrapper6(ManagementPath path, ObjectGetOptions getOptions) : this(null, path, getOptions) { }
    public WmiObjectWrapper6(ManagementScope scope, ManagementPath path) : this(scope, path, null) { }
    public WmiObjectWrapper6(ManagementPath path) : this(null, path, null) { }
    public WmiObjectWrapper6(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public WmiObjectWrapper6(ManagementObject theObject)
    {
        InitializeDefaults();
        if (CheckIfProperClass(theObject))
        {
            managementObject = theObject;
            properties = new PropertyBag(managementObject);
            currentObject = managementObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiObjectWrapper6(ManagementBaseObject theObject)
    {
        InitializeDefaults();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            properties = new PropertyBag(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class PropertyBag
    {
        private ManagementBaseObject source;

        public PropertyBag(ManagementBaseObject managementObject)
        {
            source = managementObject;
        }
    }

    public sealed class ObjectCollection : ICollection
    {
        private ManagementObjectCollection collection;

        public ObjectCollection(ManagementObjectCollection collection)
        {
            this.collection = collection;
        }

        public int Count
        {
            get
            {
                return collection.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return collection.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public void CopyTo(Array array, int index) { collection.CopyTo(array, index); int nCtr; for (nCtr = 0; nCtr < array.Length; nCtr++) array.SetValue(new WmiObjectWrapper6((ManagementObject)array.GetValue(nCtr)), nCtr); }
        public IEnumerator GetEnumerator() { return new ObjectCollectionEnumerator(collection.GetEnumerator()); }

        public sealed class ObjectCollectionEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public ObjectCollectionEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiObjectWrapper6((ManagementObject)enumerator.Current);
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

    public sealed class ObjectTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;
        public ObjectTypeConverter(Type t)
        {
            baseConverter = TypeDescriptor.GetConverter(t);
            baseType = t;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            return baseConverter.CanConvertFrom(context, t);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type t)
        {
            return baseConverter.CanConvertTo(context, t);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
        {
            return baseConverter.ConvertFrom(context, info, value);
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

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, Type destinationType)
        {
            if (this.baseType.BaseType == typeof(Enum))
            {
                if ((value != null) && (value.GetType() == destinationType))
                    return value;

                if ((value == null) && (context != null) && (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
                    return ResourceStrings.GetString(114825743);

                return baseConverter.ConvertTo(context, info, value, destinationType);
            }
            if ((this.baseType == typeof(bool)) && (this.baseType.BaseType == typeof(ValueType)))
            {
                if ((value == null) && (context != null) && (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
                    return "";

                return baseConverter.ConvertTo(context, info, value, destinationType);
            }
            if ((context != null) && (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
                return "";
            return baseConverter.ConvertTo(context, info, value, destinationType);
        }
    }
}

internal partial class WmiObjectWrapper6
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeDefaults();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        managementObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        properties = new PropertyBag(managementObject);
        currentObject = managementObject;
    }

    private void InitializeDefaults()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
