using Ralverio.ImageMounter.IO.Devices;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Threading.Tasks;

[global::System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper7 : global::System.ComponentModel.Component
{

    // Private property to hold the WMI namespace in which the class resides.
    private static ManagementScope staticScope;

    private WmiPropertyHolder systemProperties;

    // Private variables for implementing standard embedded object semantics.
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    // Summary: 
    //     Initializes a new instance of the class.
    public ManagementObjectWrapper7() : base()
    {
        InitializeObject(null, null, null);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   keyDisk_: 
    //     Key.
    //   keyDriveLetter: 
    //     Key.
    //   keyVirtualDisk: 
    //     Key.
    //   keyVolumeType: 
    //     Key.
    public ManagementObjectWrapper7(string keyDisk_, string keyDriveLetter, string keyVirtualDisk, string keyVolumeType)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(keyDisk_, keyDriveLetter, keyVirtualDisk, keyVolumeType)), null);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   keyDisk_: 
    //     Key.
    //   keyDriveLetter: 
    //     Key.
    //   keyVirtualDisk: 
    //     Key.
    //   keyVolumeType: 
    //     Key.
    public ManagementObjectWrapper7(ManagementScope mgmtScope, string keyDisk_, string keyDriveLetter, string keyVirtualDisk, string keyVolumeType)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyDisk_, keyDriveLetter, keyVirtualDisk, keyVolumeType)), null);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   path: 
    //     ManagementPath.
    //   getOptions: 
    //     ObjectGetOptions.
    public ManagementObjectWrapper7(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   path: 
    //     ManagementPath.
    public ManagementObjectWrapper7(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   path: 
    //     ManagementPath.
    public ManagementObjectWrapper7(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }


    // Summary:
    //     Initializes a new instance of the class.
    // Parameters:
    //   path: 
    //     ManagementPath.
    public ManagementObjectWrapper7(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }


    // Summary:
    //     Initializes a new instance of the class.
    public ManagementObjectWrapper7(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            // Object is of the correct type
            lateBoundObject = theObject;
            systemProperties = new WmiPropertyHolder(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            // Object is not of the correct type
            throw new ArgumentException("Object must be of type \"DiscUtils_VirtualDisk\"");
        }
    }


    // Summary:
    //     Initializes a new instance of the class.
    public ManagementObjectWrapper7(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            // Object is of the correct type
            embeddedObject = theObject;
            systemProperties = new WmiPropertyHolder(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            // Object is not of the correct type
            throw new ArgumentException("Object must be of type \"DiscUtils_VirtualDisk\"");
        }
    }



    // Summary:
    //     Wrapper class for the object's properties.
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiPropertyHolder
    {
        private ManagementBaseObject managementObject;

        public WmiPropertyHolder(ManagementBaseObject theObject)
        {
            managementObject = theObject;
        }
    }

    // Summary:
    //     Collection of wrapped objects.
    public sealed class WmiObjectCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection objectCollection;

        // Summary:
        //     Initializes a new instance of the WmiObjectCollection class.
        public WmiObjectCollection(ManagementObjectCollection objCollection)
        {
            objectCollection = objCollection;
        }


        // Summary:
        //     Returns the number of items in the underlying ManagementObjectCollection.
        // Returns:
        //     Returns the number of items in the ManagementObjectCollection.
        public int Count
        {
            get
            {
                return objectCollection.Count;
            }
        }

        // Summary:
        //     Returns whether or not access to the underlying ManagementObjectCollection
        //     is thread safe.
        // Returns:
        //     Returns a boolean indicated whether or not access to the underlying ManagementObjectCollection is thread safe.
        public bool IsSynchronized
        {
            get
            {
                return objectCollection.IsSynchronized;
            }
        }

        // Summary:
        //     Returns the current sync root which can be used by clients to acquire a lock
        //     on the collection.
        // Returns:
        //     Returns the current sync root which can be used by clients to acquire a lock
        //     on the collection.
        public object SyncRoot
        {
            get
            {
                // Return current instance. Do not need synchronization logic here.
                return this;
            }
        }


        // Summary:
        //     Copies the collection to an array.
        public void CopyTo(Array array, int index)
        {
            objectCollection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i += 1)
            {
                array.SetValue(new ManagementObjectWrapper7(((ManagementObject)(array.GetValue(i)))), i);
            }
        }


        public IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(objectCollection.GetEnumerator());
        }
        // Summary:
        //     Represents a strongly typed wrapper enumerator for the wrapped objects.
        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            // Summary:
            //     Initializes a new instance of the WmiObjectEnumerator class.
            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.enumerator = enumerator;
            }


            // Summary:
            //     Gets the current object in the collection.
            // Returns:
            //     Returns the current object in the collection.
            public object Current
            {
                get
                {
                    return new ManagementObjectWrapper7(((ManagementObject)(enumerator.Current)));
                }
            }


            // Summary:
            //     Moves to the next object in the collection.
            // Returns:
            //     Returns a Boolean indicating whether or not there are any more objects in
            //     the collection.
            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }


            // Summary:
            //     Resets the Enumerator.
            public void Reset()
            {
                enumerator.Reset();
            }

        }
    }

    // Summary:
    //     TypeConverter to handle null values for ValueType properties.
    public sealed class SerializationAwareConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public SerializationAwareConverter(Type type)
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

        public override object ConvertFrom(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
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

        public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((baseType.BaseType == typeof(System.Enum)))
            {
                if ((value != null && value.GetType() == destinationType))
                {
                    return value;
                }

                if (((value == null) 
                            && (context != null)))
                {
                    if (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    {
                        return "NOT_DEFINED_VALUE";
                    }
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((baseType == typeof(bool)) 
                        && (baseType.BaseType == typeof(ValueType))))
            {
                if (((value == null) 
                            && (context != null)))
                {
                    if (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    {
                        return "";
                    }
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (((context != null) 
                        && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
            {
                return "";
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

}
