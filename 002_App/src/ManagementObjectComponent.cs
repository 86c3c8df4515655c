#pragma warning disable 1591

using System;

/// <summary>
///Represents a WMI instance of a managed object class.
///</summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementObjectComponent : System.ComponentModel.Component {
    
    private ObjectHolder systemProperties;
    
    private System.Management.ManagementObject lateBoundObject;
    
    private bool autoCommit;
    
    private System.Management.ManagementBaseObject embeddedObject;
    private System.Management.ManagementBaseObject currentObject;
    
    // Flag to indicate of object was initialized using existing ManagementBaseObject
    private bool isEmbedded;
    
    private static readonly string wmiNamespace = ResourceStrings.tds(114828619);
    
    private static readonly string className = ResourceStrings.tds(114825749);
    
    private static System.Management.ManagementScope staticScope = null;

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    public ManagementObjectComponent() {
        this.InitializeObject(null, null, null);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='key'>Key of the object</param>
    public ManagementObjectComponent(string key) {
        this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath(key)), null);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='mgmtScope'>The management scope</param>
    ///<param name='key'>Key of the object</param>
    public ManagementObjectComponent(System.Management.ManagementScope mgmtScope, string key) {
        this.InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(key)), null);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='path'>ManagementPath of the object</param>
    ///<param name='getOptions'>ObjectGetOptions for the object. Specifying getOptions will override any autocommit semantics.</param>
    public ManagementObjectComponent(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(null, path, getOptions);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='mgmtScope'>The management scope</param>
    ///<param name='path'>ManagementPath of the object</param>
    public ManagementObjectComponent(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) {
        this.InitializeObject(mgmtScope, path, null);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='path'>ManagementPath of the object</param>
    public ManagementObjectComponent(System.Management.ManagementPath path) {
        this.InitializeObject(null, path, null);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='mgmtScope'>The management scope</param>
    ///<param name='path'>ManagementPath of the object</param>
    ///<param name='getOptions'>ObjectGetOptions for the object. Specifying getOptions will override any autocommit semantics.</param>
    public ManagementObjectComponent(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(mgmtScope, path, getOptions);
    }

    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='theObject'>The ManagementObject to create object from</param>
    public ManagementObjectComponent(System.Management.ManagementObject theObject) {
        this.Initialize();
        if (this.CheckIfProperClass(theObject)) {
            this.lateBoundObject = theObject;
            this.systemProperties = new ObjectHolder(this.lateBoundObject);
            this.currentObject = this.lateBoundObject;
        }
        else {
            throw new System.ArgumentException();
        }
    }
    
    ///<summary>
    ///Initializes a new instance of the <see cref='ManagementObjectComponent'/> class.
    ///</summary>
    ///<param name='theObject'>The ManagementBaseObject to create object from</param>
    public ManagementObjectComponent(System.Management.ManagementBaseObject theObject) {
        this.Initialize();
        if (this.CheckIfProperClass(theObject)) {
            this.embeddedObject = theObject;
            this.systemProperties = new ObjectHolder(this.embeddedObject);
            this.currentObject = this.embeddedObject;
            this.isEmbedded = true;
        }
        else {
            throw new System.ArgumentException();
        }
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing == true)) {
            this.lateBoundObject?.Dispose();
        }
    }
    
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ObjectHolder {
        
        private System.Management.ManagementBaseObject lateBoundObject;
        
        public ObjectHolder(System.Management.ManagementBaseObject mo) {
            this.lateBoundObject = mo;
        }
    }
    
    public sealed class ManagementObjectCollectionWrapper : System.Collections.ICollection {
        
        private System.Management.ManagementObjectCollection objectCollection;
        
        public ManagementObjectCollectionWrapper(System.Management.ManagementObjectCollection objCollection) {
            this.objectCollection = objCollection;
        }
        
        public int Count {
            get {
                return this.objectCollection.Count;
            }
        }
        
        public bool IsSynchronized {
            get {
                return this.objectCollection.IsSynchronized;
            }
        }
        
        public object SyncRoot {
            get {
                return this;
            }
        }
        
        public void CopyTo(System.Array array, int index) {
            this.objectCollection.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; (nCtr < array.Length); nCtr = (nCtr + 1)) {
                array.SetValue(new ManagementObjectComponent(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator() {
            return new ObjectCollectionEnumerator(this.objectCollection.GetEnumerator());
        }
        
        public sealed class ObjectCollectionEnumerator : System.Collections.IEnumerator {
            
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privateEnumerator;
            
            public ObjectCollectionEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator) {
                this.privateEnumerator = enumerator;
            }
            
            public object Current {
                get {
                    return new ManagementObjectComponent(((System.Management.ManagementObject)(this.privateEnumerator.Current)));
                }
            }
            
            public bool MoveNext() {
                return this.privateEnumerator.MoveNext();
            }
            
            public void Reset() {
                this.privateEnumerator.Reset();
            }
        }
    }

    public async System.Threading.Tasks.Task<uint> InvokeUintMethodAsync() {
        if ((this.isEmbedded == false)) {
            System.Management.ManagementBaseObject inParams = null;
            System.Management.ManagementBaseObject outParams = await System.Threading.Tasks.Task.Run(() => this.lateBoundObject.InvokeMethod(ResourceStrings.tds(114828427), inParams, null)).ConfigureAwait(false);
            return System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114828441)].Value);
        }
        else {
            return System.Convert.ToUInt32(0);
        }
    }

    public async System.Threading.Tasks.Task<uint> InvokeStatusAsync() {
        if ((this.isEmbedded == false)) {
            System.Management.ManagementBaseObject inParams = null;
            System.Management.ManagementBaseObject outParams = await System.Threading.Tasks.Task.Run(() => this.lateBoundObject.InvokeMethod(ResourceStrings.tds(114828523), inParams, null)).ConfigureAwait(false);
            return System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114828441)].Value);
        }
        else {
            return System.Convert.ToUInt32(0);
        }
    }

    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter {

        private System.ComponentModel.TypeConverter baseConverter;

        private Type baseType;

        public DelegatingTypeConverter(Type type) {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) {
            return this.baseConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) {
            return this.baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            return this.baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary) {
            return this.baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetCreateInstanceSupported(context);
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, Attribute[] attributeVar) {
            return this.baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetPropertiesSupported(context);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return this.baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            if ((this.baseType.BaseType == typeof(System.Enum))) {
                if (((value != null) 
                            && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return ResourceStrings.tds(114825743);
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) 
                        && (this.baseType.BaseType == typeof(System.ValueType)))) {
                if (((value == null) 
                            && ((context != null) 
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return string.Empty;
                }
                return this.baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) 
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))) {
                return string.Empty;
            }
            return this.baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

    public async System.Threading.Tasks.Task<System.ValueTuple<uint, uint, uint, uint, uint, uint>> ReadSixValuesAsync(uint itemIndex) {
        if ((this.isEmbedded == false)) {
            System.Management.ManagementBaseObject inParams = null;
            inParams = this.lateBoundObject.GetMethodParameters(ResourceStrings.tds(114828534));
            inParams[ResourceStrings.tds(114828496)] = ((uint)(itemIndex));
            System.Management.ManagementBaseObject outParams = await System.Threading.Tasks.Task.Run(() => this.lateBoundObject.InvokeMethod(ResourceStrings.tds(114828534), inParams, null)).ConfigureAwait(false);
            return new System.ValueTuple<uint, uint, uint, uint, uint, uint>(
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114826022)].Value),
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114825997)].Value),
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114826003)].Value),
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114826110)].Value),
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114826053)].Value),
                System.Convert.ToUInt32(outParams.Properties[ResourceStrings.tds(114828441)].Value));
        }
        else {
            return default(System.ValueTuple<uint, uint, uint, uint, uint, uint>);
        }
    }
}

internal readonly struct ColumnLayout {

    public readonly int Value0;
    
    public readonly int Value1;
    
    public readonly int Value2;
    
    public readonly int Value3;
    
    public readonly int Value4;
    
    public readonly int Value5;
    
    public readonly int Value6;

    public static readonly int StructSize;
    
    static unsafe ColumnLayout() {
        int size = sizeof(ColumnLayout);
        StructSize = size;
    }
}

#pragma warning restore 1591

internal partial class ManagementObjectComponent
{
    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, className))
        {
            throw new System.ArgumentException();
        }

        this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.systemProperties = new ObjectHolder(this.lateBoundObject);
        this.currentObject = this.lateBoundObject;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, className);

    private static string ConstructPath(string key)
        => WmiHelpers.KeyPath(wmiNamespace + ":" + className, "DeviceID", key);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    /// <summary>
    /// Protection status: 2 and above while the volume is locked.
    /// </summary>
    public uint ProtectionStatus => (uint)currentObject["ProtectionStatus"];

    public string DeviceID => (string)currentObject["DeviceID"];

    /// <summary>
    /// True when the volume has no BitLocker object.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            try
            {
                lateBoundObject?.Get();
                return lateBoundObject is null;
            }
            catch (System.Management.ManagementException ex) when (ex.ErrorCode == System.Management.ManagementStatus.NotFound)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// True while BitLocker protection is on (ProtectionStatus 1).
    /// </summary>
    public bool IsManaged() => ProtectionStatus == 1u;

    /// <summary>
    /// Halts the conversion that is running on the volume; its result code is not read.
    /// </summary>
    public void efo() => lateBoundObject.InvokeMethod("PauseConversion", null, null);
}
