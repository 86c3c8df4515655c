using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Management;

[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper3 : System.ComponentModel.Component
{
    private static System.Management.ManagementScope mScope;

    private EmbeddedObjectHolder mKey;

    private System.Management.ManagementObject mObject;

    private bool mIsPathSet;

    private System.Management.ManagementBaseObject PrivateLateBoundObject;

    private System.Management.ManagementBaseObject AmbiguousTypeResolver;

    private bool EmbeddedObject;

    public ManagementObjectWrapper3()
    {
        this.InitializeObject(((System.Management.ManagementScope)(null)), ((System.Management.ManagementPath)(null)), ((System.Management.ObjectGetOptions)(null)));
    }

    public ManagementObjectWrapper3(string keyInstanceName, string keyinterfaceName, string keyisKeepAlive, string keyMessage, string keyreadBufferSize, string keytagName)
    {
        this.InitializeObject(((System.Management.ManagementScope)(null)), new System.Management.ManagementPath(ConstructPath(keyInstanceName, keyinterfaceName, keyisKeepAlive, keyMessage, keyreadBufferSize, keytagName)), ((System.Management.ObjectGetOptions)(null)));
    }

    public ManagementObjectWrapper3(System.Management.ManagementScope mgtScope, string keyInstanceName, string keyinterfaceName, string keyisKeepAlive, string keyMessage, string keyreadBufferSize, string keytagName)
    {
        this.InitializeObject(mgtScope, new System.Management.ManagementPath(ConstructPath(keyInstanceName, keyinterfaceName, keyisKeepAlive, keyMessage, keyreadBufferSize, keytagName)), ((System.Management.ObjectGetOptions)(null)));
    }

    public ManagementObjectWrapper3(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(((System.Management.ManagementScope)(null)), path, getOptions);
    }

    public ManagementObjectWrapper3(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        this.InitializeObject(mgmtScope, path, ((System.Management.ObjectGetOptions)(null)));
    }

    public ManagementObjectWrapper3(System.Management.ManagementPath path)
    {
        this.InitializeObject(((System.Management.ManagementScope)(null)), path, ((System.Management.ObjectGetOptions)(null)));
    }

    public ManagementObjectWrapper3(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        this.InitializeObject(mgmtScope, path, getOptions);
    }

    public ManagementObjectWrapper3(System.Management.ManagementObject theObject)
    {
        Initialize();
        if ((CheckIfProperClass(theObject) == true))
        {
            mObject = theObject;
            mKey = new EmbeddedObjectHolder(mObject);
            AmbiguousTypeResolver = mObject;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    public ManagementObjectWrapper3(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if ((CheckIfProperClass(theObject) == true))
        {
            PrivateLateBoundObject = theObject;
            mKey = new EmbeddedObjectHolder(PrivateLateBoundObject);
            AmbiguousTypeResolver = PrivateLateBoundObject;
            EmbeddedObject = true;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    public sealed class ObjectCollectionWrapper : System.Collections.ICollection, System.Collections.IEnumerable
    {
        private System.Management.ManagementObjectCollection mObjects;

        public ObjectCollectionWrapper(System.Management.ManagementObjectCollection objects)
        {
            mObjects = objects;
        }

        public int Count
        {
            get
            {
                return mObjects.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return mObjects.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public void CopyTo(System.Array array, int index)
        {
            mObjects.CopyTo(array, index);
            int i = 0;
            for (; (i < array.Length); i = (i + 1))
            {
                array.SetValue(new ManagementObjectWrapper3(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new ObjectCollectionEnumerator(mObjects.GetEnumerator());
        }

        public sealed class ObjectCollectionEnumerator : System.Collections.IEnumerator
        {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator mObjectEnumerator;

            public ObjectCollectionEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                mObjectEnumerator = objectEnumerator;
            }

            public object Current
            {
                get
                {
                    return new ManagementObjectWrapper3(((System.Management.ManagementObject)(mObjectEnumerator.Current)));
                }
            }

            public bool MoveNext()
            {
                return mObjectEnumerator.MoveNext();
            }

            public void Reset()
            {
                mObjectEnumerator.Reset();
            }
        }
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedObjectHolder
    {
        private System.Management.ManagementBaseObject mObject;

        public EmbeddedObjectHolder(System.Management.ManagementBaseObject theObject)
        {
            mObject = theObject;
        }
    }

    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;

        private System.Type baseType;

        public DelegatingTypeConverter(System.Type baseType)
        {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(baseType);
            this.baseType = baseType;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType)
        {
            return this.baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            return this.baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar)
        {
            return this.baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return this.baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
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

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
        {
            if ((this.baseType.BaseType == typeof(System.Enum)))
            {
                if (((value != null) && (value.GetType() == destType)))
                {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return ResourceStrings.tds(114825743);
                }
                return this.baseConverter.ConvertTo(context, culture, value, destType);
            }
            if (((baseType == typeof(bool)) 
                        && (baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return "";
                }
                return this.baseConverter.ConvertTo(context, culture, value, destType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return "";
            }
            return this.baseConverter.ConvertTo(context, culture, value, destType);
        }
    }
}

internal partial class ManagementObjectWrapper3
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(ResourceStrings.tds(114859914));
        }

        mObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        mKey = new EmbeddedObjectHolder(mObject);
        AmbiguousTypeResolver = mObject;
    }

    private void Initialize()
    {
        mIsPathSet = true;
        EmbeddedObject = false;
    }

    private static string ConstructPath(string keyInstanceName, string keyinterfaceName, string keyisKeepAlive, string keyMessage, string keyreadBufferSize, string keytagName)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceName", keyInstanceName, "InterfaceName", keyinterfaceName, "IsKeepAlive", keyisKeepAlive, "Message", keyMessage, "ReadBufferSize", keyreadBufferSize, "TagName", keytagName);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
