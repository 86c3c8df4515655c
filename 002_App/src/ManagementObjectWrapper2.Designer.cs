#pragma warning disable CS1591

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class ManagementObjectWrapper2 : global::System.ComponentModel.Component
{

    // Private property to hold the WMI namespace in which the class resides.
    private static global::System.Management.ManagementScope mDefaultScope;

    private ExpandableWmiProperties PrivateSystemProperties;

    private global::System.Management.ManagementObject privateLateBoundObject;

    private bool AutoCommitProp;

    private global::System.Management.ManagementBaseObject embeddedObj;

    private global::System.Management.ManagementBaseObject curObj;

    private bool isEmbedded;

    public ManagementObjectWrapper2() : base()
    {
        InitializeObjectInternal(null, null, null);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementPath path, global::System.Management.ManagementPath classPath) :
            base()
    {
        InitializeObjectInternal(null, new global::System.Management.ManagementPath(GetPath(path, classPath)), null);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath path, global::System.Management.ManagementPath classPath) :
            base()
    {
        InitializeObjectInternal(scope, new global::System.Management.ManagementPath(GetPath(path, classPath)), null);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementPath path, global::System.Management.ObjectGetOptions
                getOptions) :
            base()
    {
        InitializeObjectInternal(null, path, getOptions);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath
                path) :
            base()
    {
        InitializeObjectInternal(scope, path, null);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementPath path) :
            base()
    {
        InitializeObjectInternal(null, path, null);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementScope scope, global::System.Management.ManagementPath
                path, global::System.Management.ObjectGetOptions getOptions) :
            base()
    {
        InitializeObjectInternal(scope, path, getOptions);
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementObject theObject) :
            base()
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            PrivateSystemProperties = new ExpandableWmiProperties(privateLateBoundObject);
            curObj = privateLateBoundObject;
        }
        else
        {
            throw new global::System.ArgumentException("Arg_WMITypeMismatch");
        }
    }

    public ManagementObjectWrapper2(global::System.Management.ManagementBaseObject theObject) :
            base()
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            PrivateSystemProperties = new ExpandableWmiProperties(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
        }
        else
        {
            throw new global::System.ArgumentException("Arg_WMITypeMismatch");
        }
    }

    // Enumerator implementation for enumerating instances of the class.
    public sealed class ManagementObjectCollectionWrapper : global::System.Collections.ICollection, global::System.Collections.IEnumerable
    {

        private global::System.Management.ManagementObjectCollection privColObj;

        public ManagementObjectCollectionWrapper(global::System.Management.ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count
        {
            get
            {
                return privColObj.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return privColObj.IsSynchronized;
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
            privColObj.CopyTo(array, index);
            int nCtr;
            for (nCtr = 0; (nCtr < array.Length); nCtr = (nCtr + 1))
            {
                array.SetValue(new ManagementObjectWrapper2(((global::System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
            }
        }

        public global::System.Collections.IEnumerator GetEnumerator()
        {
            return new ManagementObjectCollectionWrapper.ManagementObjectEnumeratorWrapper(privColObj.GetEnumerator());
        }

        public sealed class ManagementObjectEnumeratorWrapper : global::System.Collections.IEnumerator
        {

            private global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public ManagementObjectEnumeratorWrapper(global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current
            {
                get
                {
                    return new ManagementObjectWrapper2(((global::System.Management.ManagementObject)(privObjEnum.Current)));
                }
            }

            public bool MoveNext()
            {
                return privObjEnum.MoveNext();
            }

            public void Reset()
            {
                privObjEnum.Reset();
            }
        }
    }

    [global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public sealed class ExpandableWmiProperties
    {

        private global::System.Management.ManagementBaseObject privSystemProps;

        public ExpandableWmiProperties(global::System.Management.ManagementBaseObject managedObject)
        {
            privSystemProps = managedObject;
        }
    }

    // TypeConverter to handle null values for ValueType properties
    public sealed class DelegatingTypeConverter : global::System.ComponentModel.TypeConverter
    {

        private global::System.ComponentModel.TypeConverter baseConverter;

        private global::System.Type baseType;

        public DelegatingTypeConverter(global::System.Type inBaseType)
        {
            baseConverter = global::System.ComponentModel.TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type srcType)
        {
            return baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override object CreateInstance(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Collections.IDictionary dictionary)
        {
            return baseConverter.CreateInstance(context, dictionary);
        }

        public override bool GetCreateInstanceSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }

        public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.ComponentModel.ITypeDescriptorContext context, object value, global::System.Attribute[] attributeVar)
        {
            return baseConverter.GetProperties(context, value, attributeVar);
        }

        public override bool GetPropertiesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetPropertiesSupported(context);
        }

        public override global::System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(global::System.ComponentModel.ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if ((this.baseType.BaseType == typeof(System.Enum)))
            {
                if ((value != null) && (value.GetType() == destinationType))
                {
                    return value;
                }
                if (((value == null)
                            && ((context != null) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))))
                {
                    return "Arg_NotNull";
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((this.baseType == typeof(bool)) && (this.baseType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null)
                            && ((context != null) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))))
                {
                    return string.Empty;
                }
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
            if (((context != null) && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance)))
            {
                return string.Empty;
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
#pragma warning restore CS1591

internal partial class ManagementObjectWrapper2
{
    // The WMI class and its namespace were named in the generated half, which is lost.
    private const string CreatedWmiNamespace = null;

    private const string CreatedClassName = null;

    private void InitializeObjectInternal(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new global::System.ArgumentException("Arg_WMITypeMismatch");
        }

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        PrivateSystemProperties = new ExpandableWmiProperties(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void Initialize()
    {
        AutoCommitProp = true;
        isEmbedded = false;
    }

    private static string GetPath(System.Management.ManagementPath path, System.Management.ManagementPath classPath)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "ClassPath", classPath);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
