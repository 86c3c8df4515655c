using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiRecord : Component
{
    private static ManagementScope staticScope;
    private WmiRecordPropertyBag properties;
    private ManagementObject lateBoundObject;
    private bool autoCommit;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;

    public WmiRecord()
    {
        InitializeObject(null, null, null);
    }

    public WmiRecord(string key1, string key2, string key3, string key4)
    {
        InitializeObject(null, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiRecord(ManagementScope scope, string key1, string key2, string key3, string key4)
    {
        InitializeObject(scope, new ManagementPath(ConstructPath(key1, key2, key3, key4)), null);
    }

    public WmiRecord(ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(null, path, getOptions);
    }

    public WmiRecord(ManagementScope scope, ManagementPath path)
    {
        InitializeObject(scope, path, null);
    }

    public WmiRecord(ManagementPath path)
    {
        InitializeObject(null, path, null);
    }

    public WmiRecord(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
    {
        InitializeObject(scope, path, getOptions);
    }

    public WmiRecord(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            lateBoundObject = theObject;
            properties = new WmiRecordPropertyBag(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiRecord(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            properties = new WmiRecordPropertyBag(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public sealed class WmiRecordCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection collection;

        public WmiRecordCollection(ManagementObjectCollection objectCollection)
        {
            collection = objectCollection;
        }

        public int Count => collection.Count;

        public bool IsSynchronized => collection.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiRecord((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiRecordEnumerator(collection.GetEnumerator());
        }

        public sealed class WmiRecordEnumerator : IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiRecordEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator)
            {
                enumerator = objectEnumerator;
            }

            public object Current => new WmiRecord((ManagementObject)enumerator.Current);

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

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiRecordPropertyBag
    {
        private ManagementBaseObject baseObject;

        public WmiRecordPropertyBag(ManagementBaseObject managementObject)
        {
            baseObject = managementObject;
        }
    }

    public sealed class WmiRecordConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;

        public WmiRecordConverter(Type type) : base()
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

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            object varAsObj = baseConverter.ConvertFrom(context, culture, value);
            return varAsObj;
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
        {
            object varAsObj = baseConverter.CreateInstance(context, dictionary);
            return varAsObj;
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            bool varAsObj = baseConverter.GetCreateInstanceSupported(context);
            return varAsObj;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection varAsObj = baseConverter.GetProperties(context, value, attributes);
            return varAsObj;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            bool varAsObj = baseConverter.GetPropertiesSupported(context);
            return varAsObj;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            System.ComponentModel.TypeConverter.StandardValuesCollection varAsObj = baseConverter.GetStandardValues(context);
            return varAsObj;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            bool varAsObj = baseConverter.GetStandardValuesExclusive(context);
            return varAsObj;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            bool varAsObj = baseConverter.GetStandardValuesSupported(context);
            return varAsObj;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destinationType)
                    return value;
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return ResourceStrings.GetString(114825743);

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return string.Empty;

                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }

            if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                return string.Empty;

            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}

internal partial class WmiRecord
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_ImageManagementService";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        Initialize();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        properties = new WmiRecordPropertyBag(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void Initialize()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string key1, string key2, string key3, string key4)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "CreationClassName", key1, "Name", key2, "SystemCreationClassName", key3, "SystemName", key4);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public System.Management.ManagementScope Scope => lateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => lateBoundObject?.Path;

    public void CommitObject() => lateBoundObject?.Put();

    public static WmiRecordCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));

    public uint ConvertVirtualDisk(string sourcePath, string virtualDiskSettingData, out System.Management.ManagementPath job)
    {
        var inParams = lateBoundObject.GetMethodParameters(nameof(ConvertVirtualDisk));
        inParams["SourcePath"] = sourcePath;
        inParams["VirtualDiskSettingData"] = virtualDiskSettingData;
        var outParams = lateBoundObject.InvokeMethod(nameof(ConvertVirtualDisk), inParams, null);
        job = outParams["Job"] is string path ? new System.Management.ManagementPath(path) : null;
        return System.Convert.ToUInt32(outParams["ReturnValue"]);
    }
}
