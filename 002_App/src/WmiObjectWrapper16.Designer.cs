/// <summary>Wraps a WMI management object.</summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper16 : global::System.ComponentModel.Component
{
    private static global::System.Management.ManagementScope systemScope;
    private EmbeddedWmiObject systemProperties;
    private global::System.Management.ManagementObject lateBoundObject;
    private bool autoCommit;
    private global::System.Management.ManagementBaseObject embeddedObject;
    private global::System.Management.ManagementBaseObject currentObject;
    private bool isEmbedded;

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    public WmiObjectWrapper16()
    {
        InitializeObject(null, null, null);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="keyPath">KeyPath.</param>
    public WmiObjectWrapper16(string keyPath)
    {
        InitializeObject(null, new global::System.Management.ManagementPath(ConstructPath(keyPath)), null);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="scope">Scope.</param>
    /// <param name="path">Path.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementScope scope, string path)
    {
        InitializeObject(scope, new global::System.Management.ManagementPath(ConstructPath(path)), null);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="path">Path.</param>
    /// <param name="getOptions">GetOptions.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementPath path, global::System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="scope">Scope.</param>
    /// <param name="path">Path.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="path">Path.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="scope">Scope.</param>
    /// <param name="path">Path.</param>
    /// <param name="getOptions">GetOptions.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath path, global::System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="theObject">Theobject.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            systemProperties = new EmbeddedWmiObject(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new global::System.ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    /// <summary>Initializes a new instance of the <see cref="WmiObjectWrapper16"/> class.</summary>
    /// <param name="theObject">Theobject.</param>
    public WmiObjectWrapper16(global::System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            systemProperties = new EmbeddedWmiObject(theObject);
            currentObject = theObject;
            isEmbedded = true;
        }
        else
        {
            throw new global::System.ArgumentException(ResourceStrings.tds(114859914));
        }
    }

    /// <summary>The collection of objects of this type</summary>
    public sealed class WmiObjectCollection : global::System.Collections.ICollection, global::System.Collections.IEnumerable
    {
        private global::System.Management.ManagementObjectCollection objectCollection;
        /// <summary>Initializes a new instance of the <see cref="WmiObjectCollection"/> class.</summary>
        /// <param name="collection">Collection.</param>
        public WmiObjectCollection(global::System.Management.ManagementObjectCollection collection)
        {
            objectCollection = collection;
        }

        /// <summary>The number of objects contained in the collection.</summary>
        public int Count
        {
            get
            {
                return objectCollection.Count;
            }
        }

        /// <summary>Gets a value indicating whether the collection is synchronized.</summary>
        /// <returns>The value indicating whether the collection is synchronized.</returns>
        public bool IsSynchronized
        {
            get
            {
                return objectCollection.IsSynchronized;
            }
        }

        /// <summary>
        ///  Gets the object to be used to synchronize access to the collection.
        /// </summary>
        /// <returns>The object used to synchronize access to the collection.</returns>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>Copies the collection to an array.</summary>
        /// <param name="array">Array.</param>
        /// <param name="index">Index.</param>
        public void CopyTo(global::System.Array array, int index)
        {
            objectCollection.CopyTo(array, index);
            int dim;
            for (dim = 0; (dim < array.Length); dim += 1)
            {
                array.SetValue(new WmiObjectWrapper16(((global::System.Management.ManagementObject)(array.GetValue(dim)))), dim);
            }
        }

        /// <summary>Returns the enumerator for the collection.</summary>
        /// <returns>An <see cref="global::System.Collections.IEnumerator"/>.</returns>
        public global::System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(objectCollection.GetEnumerator());
        }

        /// <summary>
        ///    <para>Enumerates the collection of <see cref='WmiObjectWrapper16'/> objects.</para>
        /// </summary>
        public sealed class WmiObjectEnumerator : global::System.Collections.IEnumerator
        {
            private global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;
            /// <summary>Initializes a new instance of the <see cref="WmiObjectEnumerator"/> class.</summary>
            /// <param name="enumerator">Enumerator.</param>
            public WmiObjectEnumerator(global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                objectEnumerator = enumerator;
            }

            /// <summary>
            ///    <para>The object to be enumerated.</para>
            /// </summary>
            public object Current
            {
                get
                {
                    return new WmiObjectWrapper16(((global::System.Management.ManagementObject)(objectEnumerator.Current)));
                }
            }

            /// <summary>Advances the enumerator to the next element of the collection.</summary>
            /// <returns>true if the enumerator advanced to the next element; otherwise, false.</returns>
            public bool MoveNext()
            {
                return objectEnumerator.MoveNext();
            }

            /// <summary>Resets the enumerator to the beginning of the collection.</summary>
            public void Reset()
            {
                objectEnumerator.Reset();
            }
        }
    }

    /// <summary>Holds an embedded management object.</summary>
    [global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public sealed class EmbeddedWmiObject
    {
        private global::System.Management.ManagementBaseObject lateBoundObject;
        /// <summary>Initializes a new instance of the <see cref="EmbeddedWmiObject"/> class.</summary>
        /// <param name="theObject">Theobject.</param>
        public EmbeddedWmiObject(global::System.Management.ManagementBaseObject theObject)
        {
            lateBoundObject = theObject;
        }
    }

    /// <summary>Type converter that forwards to the converter of a base type.</summary>
    public sealed class ForwardingTypeConverter : global::System.ComponentModel.TypeConverter
    {
        private global::System.ComponentModel.TypeConverter baseConverter;
        private global::System.Type baseType;
        /// <summary>Initializes a new instance of the <see cref="ForwardingTypeConverter"/> class.</summary>
        /// <param name="type">Type.</param>
        public ForwardingTypeConverter(global::System.Type type)
        {
            baseConverter = global::System.ComponentModel.TypeDescriptor.GetConverter(type);
            baseType = type;
        }

        /// <summary>Returns a value indicating whether this converter can convert an object in the given source type to the native type of the converter using the context.</summary>
        /// <returns>A value indicating whether this converter can perform the conversion.</returns>
        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        /// <summary>Returns a value indicating whether this converter can convert an object to the given destination type using the context.</summary>
        /// <returns>A value indicating whether this converter can convert the object to the specified type.</returns>
        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        /// <summary>Converts the given object to the converter's native type.</summary>
        /// <returns>An <see cref="object"/> representing the converted value.</returns>
        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        /// <summary>Creates an <see cref="object"/> representing the given <see cref="global::System.Collections.IDictionary"/>.</summary>
        /// <returns>The newly created <see cref="object"/>, or null if the object could not be created.</returns>
        public override object CreateInstance(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Collections.IDictionary propertyValues)
        {
            return baseConverter.CreateInstance(context, propertyValues);
        }

        /// <summary>Indicates whether changing a value on this object requires a call to the <see cref='CreateInstance'/> method to create a new value, using the specified context.</summary>
        /// <returns>true if <see cref='CreateInstance'/> should be called when a change is made to the <see cref='global::System.ComponentModel.PropertyDescriptor'/>; otherwise, false.</returns>
        public override bool GetCreateInstanceSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        /// <summary>Gets a collection of properties for the type of object specified by the value parameter, using the specified context and attributes.</summary>
        /// <returns>An <see cref="global::System.ComponentModel.PropertyDescriptorCollection"/>, or null if there are no properties.</returns>
        public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.ComponentModel.ITypeDescriptorContext context, object value, global::System.Attribute[] attributeFilter)
        {
            return baseConverter.GetProperties(context, value, attributeFilter);
        }

        /// <summary>Indicates whether this object supports properties, using the specified context.</summary>
        /// <returns>true if <see cref='GetProperties'/> should be called to find the properties of this object; otherwise, false.</returns>
        public override bool GetPropertiesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        /// <summary>Gets a collection of standard values for the data type this converter is designed for.</summary>
        /// <returns>A <see cref="global::System.ComponentModel.TypeConverter.StandardValuesCollection"/> containing a standard set of valid values, or null if the data type does not support a standard set of values.</returns>
        public override global::System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        /// <summary>Gets a value indicating whether the list of standard values returned from <see cref='GetStandardValues'/> is an exclusive list.</summary>
        /// <returns>true if the collection returned from <see cref='GetStandardValues'/> is an exhaustive list of possible values; false if other values are possible.</returns>
        public override bool GetStandardValuesExclusive(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        /// <summary>
        /// Gets a value indicating whether this object supports a standard set of values that can be picked from a list, using the specified context.
        /// </summary>
        /// <returns>true if <see cref='GetStandardValues'/> should be called to find a common set of values the object supports; otherwise, false.</returns>
        public override bool GetStandardValuesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        /// <summary>Converts the given value object to the specified type, using the specified context and arguments.</summary>
        /// <returns>An <see cref="object"/> that represents the converted value.</returns>
        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if (baseType.BaseType == typeof(global::System.Enum))
            {
                if ((value != null) && (value.GetType() == destinationType))
                {
                    return value;
                }

                if ((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                {
                    return ResourceStrings.tds(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            else if ((baseType == typeof(bool)) && (baseType.BaseType == typeof(global::System.ValueType)))
            {
                if ((value == null) && (context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                {
                    return string.Empty;
                }

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if ((context != null) && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
            {
                return string.Empty;
            }

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiObjectWrapper16
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new global::System.ArgumentException(ResourceStrings.tds(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new EmbeddedWmiObject(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private static string ConstructPath(string keyPath)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", keyPath);
}
