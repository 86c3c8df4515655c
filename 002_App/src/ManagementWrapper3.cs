using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

/// <summary>
/// The class represents data and operations of a management object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagementWrapper3 : Component
{
    #region Fields

    private static ManagementScope statMgmtScope;

    private ExpandableProperties _wbemProperties;
    private ManagementObject _wbemObject;
    private bool _isCreated;
    private ManagementBaseObject _wmiClassObject;
    private ManagementBaseObject _wmiDerivedClassObject;
    private bool _initialized;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class.
    /// </summary>
    public ManagementWrapper3() :
        base()
    {
        InitializeObject(null, null, null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class.
    /// Creates a management object by using the string parameters as key property values.
    /// </summary>
    /// <param name="machineName">A Management class key parameter.</param>
    /// <param name="managementPath">A Management class key parameter.</param>
    /// <param name="snapinCLSID">A Management class key parameter.</param>
    /// <param name="instanceID">A Management class key parameter.</param>
    public ManagementWrapper3(string machineName, string managementPath, string snapinCLSID, string instanceID) :
        base()
    {
        InitializeObject(null, new ManagementPath(GetKeyString(machineName, managementPath, snapinCLSID, instanceID)), null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class using WMI.
    /// Creates a management object by using the string parameters as key property values.
    /// </summary>
    /// <param name="machineName">A Management class key parameter.</param>
    /// <param name="managementPath">A Management class key parameter.</param>
    /// <param name="snapinCLSID">A Management class key parameter.</param>
    /// <param name="instanceID">A Management class key parameter.</param>
    /// <param name="path"><see cref="ManagementScope" /> specifying the WMI scope (namespace) where the object resides.</param>
    public ManagementWrapper3(ManagementScope path, string machineName, string managementPath, string snapinCLSID, string instanceID) :
        base()
    {
        InitializeObject(path, new ManagementPath(GetKeyString(machineName, managementPath, snapinCLSID, instanceID)), null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class using WMI.
    /// Creates a management object for a specific instance of a Management object. <see cref="ManagementPath"/> specifies the path to the WMI infrastructure object containing the management object.
    /// </summary>
    /// <param name="path"><see cref="ManagementPath" /> specifying the WMI infrastructure object containing the management object.</param>
    /// <param name="getOptions"><see cref="ObjectGetOptions"/> specifying options for getting the management object from WMI.</param>
    public ManagementWrapper3(ManagementPath path, ObjectGetOptions getOptions) :
        base()
    {
        InitializeObject(null, path, getOptions);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class using WMI.
    /// Creates a management object for a specific instance of a Management object. <see cref="ManagementPath"/> specifies the path to the WMI infrastructure object containing the management object.
    /// </summary>
    /// <param name="scope"><see cref="ManagementScope" /> specifying the WMI scope (namespace) where the object resides.</param>
    /// <param name="path"><see cref="ManagementPath" /> specifying the WMI infrastructure object containing the management object.</param>
    public ManagementWrapper3(ManagementScope scope, ManagementPath path) :
        base()
    {
        InitializeObject(scope, path, null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class.
    /// Creates a management object for a specific instance of a Management object. <see cref="ManagementPath"/> specifies the path to the WMI infrastructure object containing the management object.
    /// </summary>
    /// <param name="path"><see cref="ManagementPath" /> specifying the path to the WMI infrastructure object containing the management object.</param>
    public ManagementWrapper3(ManagementPath path) :
        base()
    {
        InitializeObject(null, path, null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class using WMI.
    /// Creates a management object for a specific instance of a Management object. <see cref="ManagementPath"/> specifies the path to the WMI infrastructure object containing the management object.
    /// </summary>
    /// <param name="scope"><see cref="ManagementScope" /> specifying the WMI scope (namespace) where the object resides.</param>
    /// <param name="path"><see cref="ManagementPath" /> specifying the path to the WMI infrastructure object containing the management object.</param>
    /// <param name="getOptions"><see cref="ObjectGetOptions"/> specifying options for getting the management object from WMI.</param>
    public ManagementWrapper3(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions) :
        base()
    {
        InitializeObject(scope, path, getOptions);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class.
    /// Creates a management object for a specific instance of a Management object using an existing
    /// underlying <see cref="ManagementObject"/> object.
    /// </summary>
    /// <param name="theObject">The underlying <see cref="ManagementObject"/> to be represented by this management object instance.
    /// If the object does not represent the correct CIM class for this object,
    /// an <exception cref="System.ArgumentException"/> is thrown.
    /// </param>
    public ManagementWrapper3(ManagementObject theObject) :
        base()
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            _wbemObject = theObject;
            _wbemProperties = new ExpandableProperties(_wbemObject);
            _wmiDerivedClassObject = _wbemObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ManagementWrapper3"/> class.
    /// Creates a management object for a specific instance of a Management object using an existing
    /// underlying <see cref="ManagementBaseObject"/> object.
    /// </summary>
    /// <param name="theObject">The underlying <see cref="ManagementBaseObject"/> to be represented by this management object instance.
    /// If the object does not represent the correct CIM class for this object, an
    /// <exception cref="System.ArgumentException"/> is thrown.
    /// </param>
    public ManagementWrapper3(ManagementBaseObject theObject) :
        base()
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            _wmiClassObject = theObject;
            _wbemProperties = new ExpandableProperties(theObject);
            _wmiDerivedClassObject = _wmiClassObject;
            _initialized = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    #endregion Constructors

    #region Classes

    /// <summary>
    /// The class is a strongly typed collection of a type <see cref="ManagementWrapper3"/>.
    /// </summary>
    public sealed class WrappedObjectCollection : ICollection, IEnumerable
    {
        #region Fields

        // The collection of management objects managed by this collection.
        private ManagementObjectCollection innerCollection;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WrappedObjectCollection"/> class.
        /// Creates a new collection based on matching a specified WMI collection of objects.
        /// </summary>
        /// <param name="objectCollection">The collection of objects already retrieved
        /// from WMI  that are to be part of this typed collection.</param>
        public WrappedObjectCollection(ManagementObjectCollection objectCollection)
        {
            this.innerCollection = objectCollection;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the number of objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.innerCollection.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this.innerCollection.IsSynchronized;
            }
        }

        /// <summary>
        /// Gets the synchronization object for the collection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the items of the <see cref="WrappedObjectCollection"/> object to an array,
        /// starting at the specified array index.
        /// </summary>
        /// <param name="array">The array to copy the <see cref="WrappedObjectCollection"/> object to. </param>
        /// <param name="index">The index in the destination array at which copying begins.</param>
        public void CopyTo(Array array, int index)
        {
            this.innerCollection.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; nCtr < array.Length; nCtr++)
                array.SetValue(new ManagementWrapper3((ManagementObject)array.GetValue(nCtr)), nCtr);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator"/> of elements in the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            return new WrappedObjectEnumerator(this.innerCollection.GetEnumerator());
        }

        #endregion Methods

        #region Classes

        /// <summary>
        /// The class is an enumerator for the collection.
        /// </summary>
        public sealed class WrappedObjectEnumerator : IEnumerator
        {
            #region Fields

            private ManagementObjectCollection.ManagementObjectEnumerator innerEnumerator;

            #endregion Fields

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="WrappedObjectEnumerator"/> class.
            /// </summary>
            public WrappedObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
            {
                this.innerEnumerator = enumerator;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets the current element.
            /// </summary>
            /// <returns>The element at the current position of the enumerator.</returns>
            public object Current
            {
                get
                {
                    return new ManagementWrapper3((ManagementObject)this.innerEnumerator.Current);
                }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Moves to the next element in the enumerator.
            /// </summary>
            /// <returns>A  Boolean value indicating whether the move was successful.</returns>
            public bool MoveNext()
            {
                return this.innerEnumerator.MoveNext();
            }

            /// <summary>
            /// Resets the current element enumerator to its initial position.
            /// </summary>
            public void Reset()
            {
                this.innerEnumerator.Reset();
            }

            #endregion Methods
        }

        #endregion Classes
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableProperties
    {
        #region Fields

        private ManagementBaseObject innerObject;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpandableProperties"/> class.
        /// </summary>
        /// <param name="theObject">The Management Object</param>
        public ExpandableProperties(ManagementBaseObject theObject)
        {
            innerObject = theObject;
        }

        #endregion Constructors
    }

    /// <summary>
    /// Type converter that forwards to the default converter of a wrapped type.
    /// </summary>
    public sealed class DelegatingTypeConverter : TypeConverter
    {
        #region Fields

        private TypeConverter baseConverter;

        private Type baseType;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegatingTypeConverter"/> class.
        /// </summary>
        /// <param name="type">The type whose converter is wrapped.</param>
        public DelegatingTypeConverter(Type type)
        {
            baseConverter = TypeDescriptor.GetConverter(type);
            baseType = type;
        }

        #endregion Constructors

        #region Methods

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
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

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                {
                    return value;
                }
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return ResourceStrings.GetString(114825743);
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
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

        #endregion Methods
    }

    #endregion Classes
}

internal partial class ManagementWrapper3
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        _wbemObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        _wbemProperties = new ExpandableProperties(_wbemObject);
        _wmiDerivedClassObject = _wbemObject;
    }

    private void Initialize()
    {
        _isCreated = true;
        _initialized = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private static string GetKeyString(string machineName, string managementPath, string snapinCLSID, string instanceID)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "MachineName", machineName, "ManagementPath", managementPath, "SnapinCLSID", snapinCLSID, "InstanceID", instanceID);
}
