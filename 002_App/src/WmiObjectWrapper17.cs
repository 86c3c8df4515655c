using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper17 : Component {
    public sealed class WmiObjectCollection : ICollection, IEnumerable
    {
        private ManagementObjectCollection collection;

        public WmiObjectCollection(ManagementObjectCollection results)
        {
            this.collection = results;
        }

        public int Count
        {
            get { 
                int cnt = collection.Count;
                return cnt;
            }
        }

        public bool IsSynchronized
        {
            get { 
                bool sync = collection.IsSynchronized;
                return sync;
            }
        }

        public object SyncRoot
        {
            get { return this;}
        }

        public void CopyTo(Array array, int index)
        {
            collection.CopyTo(array, index);
        
            for(int i = 0; i < array.Length; i++)
            {
                array.SetValue(new WmiObjectWrapper17((ManagementObject)array.GetValue(i)), i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(collection.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator: IEnumerator
        {
            private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

            public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator baseObject)
            {
                this.enumerator = baseObject;
            }

            public object Current
            {
                get { return new WmiObjectWrapper17((ManagementObject)(enumerator.Current));}
            }

            public bool MoveNext() { return enumerator.MoveNext(); }
            public void Reset() { enumerator.Reset(); }
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class WmiEmbeddedObject
    {
        private ManagementBaseObject embeddedObject;

        public WmiEmbeddedObject(ManagementBaseObject obj)
        {
            embeddedObject = obj;
        }
    }

    public sealed class WmiValueConverter : TypeConverter
    {
        private TypeConverter baseConverter;
        private Type baseType;
        public WmiValueConverter(Type type)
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
            return baseConverter.ConvertFrom(context, culture, value);
        }
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return baseConverter.CreateInstance(context, propertyValues);
        }
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetCreateInstanceSupported(context);
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return baseConverter.GetProperties(context, value, attributes);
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
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Different conversion for enums.
            if (baseType.BaseType == typeof(Enum))
            {
                if (value != null && value.GetType() == destType)
                    return value;

                // This is the part where object is null, default constructor.
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return ResourceStrings.GetString(114825743);

                return baseConverter.ConvertTo(context, culture, value, destType);
            }
            else if (baseType == typeof(bool) && baseType.BaseType == typeof(ValueType))
            {
                // This is the part where object is null, default constructor.
                if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return string.Empty;

                return baseConverter.ConvertTo(context, culture, value, destType);
            }
            else
            {
                if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
                    return string.Empty;
    
                return baseConverter.ConvertTo(context, culture, value, destType);
            }
        }
    }

    private static ManagementScope defaultScope = null;
    private WmiEmbeddedObject systemProperties;
    private ManagementObject lateBoundObject;
    private bool autoCommit = false;
    private ManagementBaseObject embeddedObject;
    private ManagementBaseObject currentObject;
    private bool isEmbedded;
    public WmiObjectWrapper17() : this(null, null, null) {
    }

    public WmiObjectWrapper17(string path) : this(null, new ManagementPath(ConstructPath(path)), null)
    {
    }

    public WmiObjectWrapper17(ManagementScope scope, string path):
                 this(scope, new ManagementPath(ConstructPath(path)), null)
    {
    }

    public WmiObjectWrapper17(ManagementPath path, ObjectGetOptions options):
                 this(null, path, options)
    {
    }

    public WmiObjectWrapper17(ManagementScope scope, ManagementPath path):
                 this(scope, path, null)
    {
    }

    public WmiObjectWrapper17(ManagementPath path):
                 this(null, path, null)
    {
    }

    public WmiObjectWrapper17(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
    {
        Initialize(scope, path, options);
    }

    public WmiObjectWrapper17(ManagementObject theObject)
    {
        InitializeObject();
        
        if(CheckIfProperClass(theObject) == true)
        {
            lateBoundObject = theObject;
            systemProperties = new WmiEmbeddedObject(lateBoundObject);
            currentObject = lateBoundObject;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiObjectWrapper17(ManagementBaseObject theObject)
    {
        InitializeObject();
        
        if(CheckIfProperClass(theObject) == true)
        {
            embeddedObject = (ManagementBaseObject) theObject;
            systemProperties = new WmiEmbeddedObject(theObject);
            currentObject = embeddedObject;
            isEmbedded = true;
        }
        else
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }
    }
}

internal partial class WmiObjectWrapper17
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_EmulatedEthernetPortSettingData";

    private void Initialize(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new ArgumentException(ResourceStrings.GetString(114859914));
        }

        lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        systemProperties = new WmiEmbeddedObject(lateBoundObject);
        currentObject = lateBoundObject;
    }

    private void InitializeObject()
    {
        autoCommit = true;
        isEmbedded = false;
    }

    private static string ConstructPath(string path)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", path);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => currentObject;

    public System.Management.ManagementScope Scope => lateBoundObject?.Scope;

    public System.Management.ManagementPath GetPath() => lateBoundObject?.Path;

    public void CommitObject() => lateBoundObject?.Put();

    public static WmiObjectCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));

    public string acup => (string)currentObject[ResourceStrings.GetString(114863977)];
}
