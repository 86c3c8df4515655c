[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiClassWrapper4 : System.ComponentModel.Component {
    private static System.Management.ManagementScope managementScope;
    private WmiClassWrapper4.ExpandableObjectHolder systemProperties;
    private System.Management.ManagementObject lateBoundObject;
    private bool autoCommit;
    private System.Management.ManagementBaseObject embeddedObject;
    private System.Management.ManagementBaseObject currentObject;
    private bool isEmbedded;
    public WmiClassWrapper4() {
        this.InitializeObject(((System.Management.ManagementScope)(null)), ((System.Management.ManagementPath)(null)), ((System.Management.ObjectGetOptions)(null)));
    }
    public WmiClassWrapper4(string keyValue) {
        this.InitializeObject(((System.Management.ManagementScope)(null)), new System.Management.ManagementPath(this.ConstructPath(keyValue)), ((System.Management.ObjectGetOptions)(null)));
    }
    public WmiClassWrapper4(System.Management.ManagementScope scope, string keyValue) {
        this.InitializeObject(scope, new System.Management.ManagementPath(this.ConstructPath(keyValue)), ((System.Management.ObjectGetOptions)(null)));
    }
    public WmiClassWrapper4(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(((System.Management.ManagementScope)(null)), path, getOptions);
    }
    public WmiClassWrapper4(System.Management.ManagementScope scope, System.Management.ManagementPath path) {
        this.InitializeObject(scope, path, ((System.Management.ObjectGetOptions)(null)));
    }
    public WmiClassWrapper4(System.Management.ManagementPath path) {
        this.InitializeObject(((System.Management.ManagementScope)(null)), path, ((System.Management.ObjectGetOptions)(null)));
    }
    public WmiClassWrapper4(System.Management.ManagementScope scope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) {
        this.InitializeObject(scope, path, getOptions);
    }
    public WmiClassWrapper4(System.Management.ManagementObject theObject) {
        this.Initialize();
        if ((this.CheckIfProperClass(((System.Management.ManagementBaseObject)(theObject))) == true)) {
            this.lateBoundObject = theObject;
            this.systemProperties = new WmiClassWrapper4.ExpandableObjectHolder(this.lateBoundObject);
            this.currentObject = this.lateBoundObject;
        } else {
            throw new System.ArgumentException(((string)(ResourceStrings.tds(114859914))));
        }
    }
    public WmiClassWrapper4(System.Management.ManagementBaseObject theObject) {
        this.Initialize();
        if ((this.CheckIfProperClass(theObject) == true)) {
            this.embeddedObject = theObject;
            this.systemProperties = new WmiClassWrapper4.ExpandableObjectHolder(theObject);
            this.currentObject = this.embeddedObject;
            this.isEmbedded = true;
        } else {
            throw new System.ArgumentException(((string)(ResourceStrings.tds(114859914))));
        }
    }
    public sealed class DelegatingTypeConverter : System.ComponentModel.TypeConverter {
        private System.ComponentModel.TypeConverter baseConverter;
        private System.Type baseType;
        public DelegatingTypeConverter(System.Type type) {
            this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
            this.baseType = type;
        }
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
            return this.baseConverter.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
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
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar) {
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
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if ((this.baseType.BaseType == typeof(System.Enum))) {
                if (((value != null) 
                            && (value.GetType() == destinationType))) {
                    return value;
                }
                if (((value == null) 
                            && ((context != null) 
                                && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))) {
                    return ((string)(ResourceStrings.tds(114825743)));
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
    public sealed class WmiObjectCollection : System.Collections.ICollection {
        private System.Management.ManagementObjectCollection collection;
        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection) {
            this.collection = objCollection;
        }
        public int Count {
            get {
                return this.collection.Count;
            }
        }
        public bool IsSynchronized {
            get {
                return this.collection.IsSynchronized;
            }
        }
        public object SyncRoot {
            get {
                return this;
            }
        }
        public void CopyTo(System.Array array, int index) {
            this.collection.CopyTo(array, index);
            int i = 0;
            for (i = 0; (i < array.Length); i = (i + 1)) {
                array.SetValue(new WmiClassWrapper4(((System.Management.ManagementObject)(array.GetValue(i)))), i);
            }
        }
        public System.Collections.IEnumerator GetEnumerator() {
            return new WmiClassWrapper4.WmiObjectCollection.WmiObjectEnumerator(this.collection.GetEnumerator());
        }
        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator {
            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;
            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum) {
                this.enumerator = objEnum;
            }
            public object Current {
                get {
                    return new WmiClassWrapper4(((System.Management.ManagementObject)(this.enumerator.Current)));
                }
            }
            public bool MoveNext() {
                return this.enumerator.MoveNext();
            }
            public void Reset() {
                this.enumerator.Reset();
            }
        }
    }
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ExpandableObjectHolder {
        private System.Management.ManagementBaseObject baseObject;
        public ExpandableObjectHolder(System.Management.ManagementBaseObject managedObject) {
            this.baseObject = managedObject;
        }
    }
    public enum EndpointRole {
        None = 0,
        Destination = 1,
        Source = 2,
        NULL_ENUM_VALUE = 3,
    }
}

internal partial class WmiClassWrapper4
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new System.ArgumentException(((string)(ResourceStrings.tds(114859914))));
        }

        this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        this.systemProperties = new WmiClassWrapper4.ExpandableObjectHolder(this.lateBoundObject);
        this.currentObject = this.lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    private string ConstructPath(string keyValue)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Value", keyValue);
}
