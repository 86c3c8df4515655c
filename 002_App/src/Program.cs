using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using System.Runtime.Versioning;

#region Generated wrapper class WmiObject4

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObject4 : Component
{

    private static ManagementScope managementScope;
    private WmiObjectProperties rdProperties;
    private ManagementObject PrivateLateBoundObject;

    private bool AutoCommitProp;

    //Private embedded properties
    private ManagementBaseObject embeddedObject;

    private ManagementBaseObject curObj;

    private bool isEmbedded;

    //Construct class from specified path
    public WmiObject4() => Initialize((ManagementScope)null, (ManagementPath)null, null);
    public WmiObject4(string keyPath) => Initialize((ManagementScope)null, new ManagementPath(ParseKeyPath(keyPath)), null);
    public WmiObject4(ManagementScope mgmtScope, string keyPath) => Initialize(mgmtScope, new ManagementPath(ParseKeyPath(keyPath)), null);
    public WmiObject4(ManagementPath path, ObjectGetOptions getOptions) => Initialize((ManagementScope)null, path, getOptions);
    public WmiObject4(ManagementScope mgmtScope, ManagementPath path) => Initialize(mgmtScope, path, null);
    public WmiObject4(ManagementPath path) => Initialize((ManagementScope)null, path, null);
    public WmiObject4(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions) => Initialize(mgmtScope, path, getOptions);

    //Construct class from specified object
    public WmiObject4(ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            PrivateLateBoundObject = theObject;
            rdProperties = new WmiObjectProperties(PrivateLateBoundObject);
            curObj = PrivateLateBoundObject;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetResourceString(114859914));
    }

    //Construct class from specified embedded object
    public WmiObject4(ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            rdProperties = new WmiObjectProperties(embeddedObject);
            curObj = embeddedObject;
            isEmbedded = true;
            return;
        }

        throw new ArgumentException(ResourceStrings.GetResourceString(114859914));
    }

    public sealed class WmiObjectCollection : ICollection
    {
        private readonly ManagementObjectCollection _Collection;
        public WmiObjectCollection(ManagementObjectCollection col) => _Collection = col;

        public int Count => _Collection.Count;
        public bool IsSynchronized => _Collection.IsSynchronized;
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public void CopyTo(Array array, int index)
        {
            _Collection.CopyTo(array, index);
            for (int i = 0, loopTo = array.Length - 1; i <= loopTo; i++)
                array.SetValue(new WmiObject4((ManagementObject)array.GetValue(i)), i);
        }

        public IEnumerator GetEnumerator() => new WmiObjectEnumerator(_Collection.GetEnumerator());

        public sealed class WmiObjectEnumerator : IEnumerator
        {
            private readonly ManagementObjectCollection.ManagementObjectEnumerator _Enumerator;
            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator) => _Enumerator = enumerator;

            public object Current => new WmiObject4((ManagementObject)_Enumerator.Current);
            public bool MoveNext() => _Enumerator.MoveNext();
            public void Reset() => _Enumerator.Reset();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiObjectProperties
    {
        private ManagementBaseObject curObj;
        public WmiObjectProperties(ManagementBaseObject curObj) => this.curObj = curObj;
    }

    //Converter class to handle strongly typed values
    public sealed class WmiObjectConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;
        public WmiObjectConverter(Type typeParam)
        {
            baseConverter = TypeDescriptor.GetConverter(typeParam);
            baseType = typeParam;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) => baseConverter.CanConvertFrom(context, srcType);
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) => baseConverter.CanConvertTo(context, destType);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => baseConverter.ConvertFrom(context, culture, value);
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary) => baseConverter.CreateInstance(context, dictionary);
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) => baseConverter.GetCreateInstanceSupported(context);
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar) => baseConverter.GetProperties(context, value, attributeVar);
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => baseConverter.GetPropertiesSupported(context);
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => baseConverter.GetStandardValues(context);
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => baseConverter.GetStandardValuesExclusive(context);
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => baseConverter.GetStandardValuesSupported(context);
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destType)
                {
                    return value;
                }

                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return ResourceStrings.GetResourceString(114825743);
                }

                return baseConverter.ConvertTo(context, culture, value, destType);
            }

            if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                {
                    return "";
                }

                return baseConverter.ConvertTo(context, culture, value, destType);
            }

            if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
            {
                return "";
            }

            return baseConverter.ConvertTo(context, culture, value, destType);
        }
    }
}

internal sealed partial class WmiObject4
{
    // The generated half that named the WMI class is lost, and nothing calls this wrapper: it
    // takes any class, as the other uncalled wrappers do (WmiHelpers.IsClass with null).
    private void Initialize()
    {
        AutoCommitProp = true;
        isEmbedded = false;
    }

    private void Initialize(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
    {
        Initialize();
        PrivateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
        rdProperties = new WmiObjectProperties(PrivateLateBoundObject);
        curObj = PrivateLateBoundObject;
    }

    private static string ParseKeyPath(string keyPath) => keyPath;

    private bool CheckIfProperClass(ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, null);
}

#endregion /Generated wrapper class WmiObject4

#region Structure GptHeader

internal readonly struct GptHeader
{
    public readonly int Revision;
    public readonly int HeaderSize;
    public readonly Guid DiskGuid;
    public readonly int EntryCount;
    public readonly Guid TypeGuid;
    public readonly int StartLba;
    public readonly int EndLba;

    public static readonly int Size;

    static unsafe GptHeader()
    {
        var size = sizeof(GptHeader);
        Size = size;
    }
}

#endregion /Structure GptHeader

[SupportedOSPlatform("windows")]
internal sealed partial class DisposableHandle : IDisposable
{
    private readonly BaseHandler handler;
    private bool disposed;

    public DisposableHandle(BaseHandler handler)
    {
        this.handler = handler;
        KeyProtectorQuery.H();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing) => disposed = true;
}

public static class VolumeMounter
{
}
