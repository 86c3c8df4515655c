using System;
using System.Collections;
using System.ComponentModel;
using System.Management;
using System.ComponentModel.Design;
using System.Globalization;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiServiceInstance : Component
{
    // Private property to hold the WMI namespace in which the class resides.
    private static System.Management.ManagementScope managementScope;

    private ServiceProperties systemProperties;

    private System.Management.ManagementObject lateBoundObject;

    private bool autoCommit;

    private System.Management.ManagementBaseObject embeddedObject;

    private System.Management.ManagementBaseObject currentObject;

    private bool isEmbedded;


    public WmiServiceInstance()
    {
        InitializeObject((System.Management.ManagementScope)null, (System.Management.ManagementPath)null, (System.Management.ObjectGetOptions)null);
    }

    public WmiServiceInstance(string path)
    {
        InitializeObject((System.Management.ManagementScope)null, new System.Management.ManagementPath(ConstructPath(path)), (System.Management.ObjectGetOptions)null);
    }

    public WmiServiceInstance(System.Management.ManagementScope mgmtScope, string path)
    {
        InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(path)), (System.Management.ObjectGetOptions)null);
    }

    public WmiServiceInstance(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject((System.Management.ManagementScope)null, path, getOptions);
    }

    public WmiServiceInstance(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
    {
        InitializeObject(mgmtScope, path, (System.Management.ObjectGetOptions)null);
    }

    public WmiServiceInstance(System.Management.ManagementPath path)
    {
        InitializeObject((System.Management.ManagementScope)null, path, (System.Management.ObjectGetOptions)null);
    }

    public WmiServiceInstance(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiServiceInstance(System.Management.ManagementObject theObject)
    {
        Initialize();
        if ((this.CheckIfProperClass(theObject) == true))
        {
            lateBoundObject = theObject;
            systemProperties = new ServiceProperties(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new System.ArgumentException((ResourceStrings.tds(114859914)));
        }
    }

    public WmiServiceInstance(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if ((CheckIfProperClass(theObject) == true))
        {
            embeddedObject = theObject;
            systemProperties = new ServiceProperties(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException((ResourceStrings.tds(114859914)));
        }
    }

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ServiceProperties
    {

        private ManagementBaseObject baseObject;

        /// <summary>
        /// <para>Initializes a new instance of the <see cref='T:WmiServiceInstance.ServiceProperties'/> class.</para>
        /// </summary>
        public ServiceProperties(ManagementBaseObject path)
        {
            baseObject = path;
        }
    }

    /// <summary>
    /// <para>Represents a collection of <see cref='T:WmiServiceInstance'/>.</para>
    /// </summary>
    public sealed class ServiceCollection : ICollection, IEnumerable
    {

        private ManagementObjectCollection collection;

        /// <summary>
        /// <para>Initializes a new instance of the <see cref='T:WmiServiceInstance.ServiceCollection'/> class.</para>
        /// </summary>
        public ServiceCollection(ManagementObjectCollection objCollection)
        {
            collection = objCollection;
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

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; nCtr < array.Length; nCtr = (nCtr + 1))
            {
                array.SetValue(new WmiServiceInstance(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }

        }

        public IEnumerator GetEnumerator()
        {
            return new ServiceEnumerator(collection.GetEnumerator());
        }


        public sealed class ServiceEnumerator : object, System.Collections.IEnumerator
        {

            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public ServiceEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public object Current
            {
                get
                {
                    return new WmiServiceInstance(((System.Management.ManagementObject)(enumerator.Current)));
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
    /// <summary>
    /// <para>The configured TypeConverter class for converting ManagementClass member properties and parameters to desired values for use in the calling language.</para>
    /// </summary>
    public sealed class ServiceTypeConverter : System.ComponentModel.TypeConverter
    {
        private System.ComponentModel.TypeConverter baseConverter;
        private System.Type baseType;
        public ServiceTypeConverter(Type t)
        {
            baseConverter = TypeDescriptor.GetConverter(t);
            baseType = t;
        }

        /// <summary>
        /// <para>Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.</para>
        /// </summary>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// <para>Returns whether this converter can convert the object to the specified type, using the specified context.</para>
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// <para>Converts the given object to the type of this converter, using the specified context and culture information.</para>
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// <para>Creates an instance of the type that this <see cref='T:System.ComponentModel.TypeConverter'/> is associated with, using the specified context, given a set of property values for the object.</para>
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return baseConverter.CreateInstance(context, propertyValues);
        }

        /// <summary>
        /// <para>Returns whether changing a value on this object requires a call to <see cref='M:System.ComponentModel.TypeConverter.CreateInstance(System.Collections.IDictionary)'/> to create a new value, using the specified context.</para>
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        /// <summary>
        /// <para>Returns a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.</para>
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
        }

        /// <summary>
        /// <para>Returns whether this object supports properties, using the specified context.</para>
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        /// <summary>
        /// <para>Returns a collection of standard values for the data type this type converter is designed for when provided with a format context.</para>
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        /// <summary>
        /// <para>Returns whether the collection of standard values returned from <see cref='M:System.ComponentModel.TypeConverter.GetStandardValues'/> is an exclusive list of possible values, using the specified context.</para>
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        /// <summary>
        /// <para>Returns whether this object supports a standard set of values that can be picked from a list, using the specified context.</para>
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        /// <summary>
        /// <para>Converts the given value object to the specified type, using the specified context and culture information.</para>
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((baseType.BaseType == typeof(System.Enum)))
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
                    return (ResourceStrings.tds(114825743));
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((baseType == typeof(bool))
                        && (baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null)
                            && ((context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return (string.Empty);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((context != null)
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return (string.Empty);
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }


}

internal partial class WmiServiceInstance
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_GuestServiceInterfaceComponentSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException((ResourceStrings.tds(114859914)));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new ServiceProperties(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private static string ConstructPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", path);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;
}
