using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiRecord3 : Component
{
    private static ManagementScope statMgmtScope;

    private EmbeddedRecord privateSystemProperties;

    private ManagementObject privateLateBoundObject;

    private bool autoCommitProp;

    private ManagementBaseObject embeddedObj;

    private ManagementBaseObject curObj;

    private bool isEmbedded;

    public WmiRecord3()
    {
        InitializeObject(null, null, null);
    }

    public WmiRecord3(string keyInstanceId)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(keyInstanceId)), null);
    }

    public WmiRecord3(ManagementScope mgmtScope, string keyInstanceId)
    {
        InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyInstanceId)), null);
    }

    public WmiRecord3(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiRecord3(ManagementScope mgmtScope, ManagementPath path)
    {
        InitializeObject(mgmtScope, path, null);
    }

    public WmiRecord3(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiRecord3(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(mgmtScope, path, getOptions);
    }

    public WmiRecord3(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            privateLateBoundObject = theObject;
            privateSystemProperties = new EmbeddedRecord(privateLateBoundObject);
            curObj = privateLateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    public WmiRecord3(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObj = theObject;
            privateSystemProperties = new EmbeddedRecord(theObject);
            curObj = embeddedObj;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetString(114859914));
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EmbeddedRecord
    {
        private ManagementBaseObject privateLateBoundObject;

        public EmbeddedRecord(ManagementBaseObject managedObject)
        {
            privateLateBoundObject = managedObject;
        }
    }

    public sealed class RecordCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection privColObj;

        public RecordCollection(ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            privColObj.CopyTo(array, index);
            for (var nCtr = 0; nCtr < array.Length; nCtr++)
            {
                array.SetValue(new WmiRecord3((ManagementObject)array.GetValue(nCtr)), nCtr);
            }
        }

        public IEnumerator GetEnumerator() =>
            new RecordEnumerator(privColObj.GetEnumerator());

        public sealed class RecordEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public RecordEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new WmiRecord3((ManagementObject)privObjEnum.Current);

            public bool MoveNext() => privObjEnum.MoveNext();

            public void Reset() => privObjEnum.Reset();
        }
    }

    public sealed class RecordTypeConverter : TypeConverter
    {
        private TypeConverter baseConverter;

        private Type baseType;

        public RecordTypeConverter(Type inBaseType)
        {
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) =>
            baseConverter.CanConvertFrom(context, srcType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            baseConverter.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            baseConverter.ConvertFrom(context, culture, value);

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary) =>
            baseConverter.CreateInstance(context, dictionary);

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) =>
            baseConverter.GetCreateInstanceSupported(context);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar) =>
            baseConverter.GetProperties(context, value, attributeVar);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) =>
            baseConverter.GetPropertiesSupported(context);

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValues(context);

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValuesExclusive(context);

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) =>
            baseConverter.GetStandardValuesSupported(context);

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
    }

    public enum ConnectionType : int
    {
        VMBus_Pipe = 0,
        Hyper_V_Socket = 1,
        NULL_ENUM_VALUE = 2,
    }

    public enum IPVersion : int
    {
        IPv4 = 4096,
        IPv6 = 4097,
        NULL_ENUM_VALUE = 0,
    }

    public enum PauseAction : int
    {
        None = 0,
        Pause_Resume = 1,
        NULL_ENUM_VALUE = 2,
    }

    public enum SerialPortSelection : int
    {
        Default = 0,
        COM1 = 1,
        COM2 = 2,
        None = 3,
        NULL_ENUM_VALUE = 4,
    }

    public enum CheckpointMode : int
    {
        Disable = 2,
        ProductionFallbackToTest = 3,
        ProductionNoFallback = 4,
        Test = 5,
        NULL_ENUM_VALUE = 0,
    }

    public enum OnOffState : int
    {
        Val__Off = 0,
        On = 1,
        OnAutoAssigned = 2,
        NULL_ENUM_VALUE = 3,
    }
}

internal partial class WmiRecord3
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_VirtualSystemSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        privateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new EmbeddedRecord(privateLateBoundObject);
        curObj = privateLateBoundObject;
    }

    private void Initialize()
    {
        autoCommitProp = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string keyInstanceId)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyInstanceId);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => curObj;

    public System.Management.ManagementScope Scope => privateLateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => privateLateBoundObject?.Path;

    public void CommitObject() => privateLateBoundObject?.Put();

    public static WmiRecord3 CreateInstance(System.Management.ManagementScope mgmtScope)
        => new(WmiHelpers.CreateInstance(mgmtScope, CreatedWmiNamespace, CreatedClassName));

    /// <summary>
    /// Boot order: paths of the boot sources.
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public string[] Names
    {
        get => (string[])curObj["BootSourceOrder"];
        set => Set("BootSourceOrder", value);
    }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public bool actr { set => Set("AutomaticSnapshotsEnabled", value); }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public CheckpointMode actz { set => Set("UserSnapshotType", (ushort)value); }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public bool acuc { set => Set("VirtualNumaEnabled", value); }

    private void Set(string name, object value)
    {
        curObj[name] = value;
        if (!isEmbedded && autoCommitProp)
        {
            privateLateBoundObject.Put();
        }
    }
}
