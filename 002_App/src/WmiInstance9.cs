using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

[System.CodeDom.Compiler.GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiInstance9 : Component
{
    private static System.Management.ManagementScope statMgmtScope;

    private ExpandableWmiObject PrivateSystemProperties;
    private System.Management.ManagementObject PrivateLateBoundObject;
    private bool AutoCommitProp;
    // holder for the WMI object that was used to init us, may be null if unused
    private System.Management.ManagementBaseObject WmiLateBindingObject;
    // holder for the WMI object that is currently in use
    private System.Management.ManagementBaseObject CurrentObject;
    private bool IsEmbedded;

	// Default ctor. Allocates a new ManagementObject with no path.
	public WmiInstance9()
	{
		InitializeObject(null, null, null);
	}

    // Initializes a new instance of the WmiInstance9 class with the specified key properties.
    public WmiInstance9(string keynameGroupComponent, string keynamePartComponent, string keynamePartComponentClassName, string keynamePartComponentNamespace)
    {
        InitializeObject(null, new System.Management.ManagementPath(ConstructPath(keynameGroupComponent, keynamePartComponent, keynamePartComponentClassName, keynamePartComponentNamespace)), null);
    }

    // Initializes a new instance of the WmiInstance9 class with the specified key properties.
    public WmiInstance9(System.Management.ManagementScope mgmtScope, string keynameGroupComponent, string keynamePartComponent, string keynamePartComponentClassName, string keynamePartComponentNamespace)
    {
        InitializeObject(mgmtScope, new System.Management.ManagementPath(ConstructPath(keynameGroupComponent, keynamePartComponent, keynamePartComponentClassName, keynamePartComponentNamespace)), null);
    }

	// Creates a new instance of the WmiInstance9 class that is bound to a WMI object.
	public WmiInstance9(System.Management.ManagementPath theMgmtPath, System.Management.ObjectGetOptions objGetOptions)
    {
		InitializeObject(null, theMgmtPath, objGetOptions);
	}

	// Creates a new instance of the WmiInstance9 class that is bound to a WMI object.
	public WmiInstance9(System.Management.ManagementScope theMgmtScope, System.Management.ManagementPath theMgmtPath)
    {
		InitializeObject(theMgmtScope, theMgmtPath, null);
	}

    // Creates a new instance of the WmiInstance9 class that is bound to a WMI object.
    public WmiInstance9(System.Management.ManagementPath theMgmtPath)
    {
        InitializeObject(null, theMgmtPath, null);
    }

    public WmiInstance9(System.Management.ManagementScope theMgmtScope, System.Management.ManagementPath theMgmtPath, System.Management.ObjectGetOptions objGetOptions)
    {
		InitializeObject(theMgmtScope, theMgmtPath, objGetOptions);
	}

    // Creates a new instance of the WmiInstance9 class that is bound to a WMI object
    public WmiInstance9(System.Management.ManagementObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            PrivateLateBoundObject = theObject;
            PrivateSystemProperties = new ExpandableWmiObject(PrivateLateBoundObject);
            CurrentObject = PrivateLateBoundObject;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

    public WmiInstance9(System.Management.ManagementBaseObject theObject)
    {
        Initialize();
        if (CheckIfProperClass(theObject))
        {
            WmiLateBindingObject = theObject;
            PrivateSystemProperties = new ExpandableWmiObject(theObject);
            CurrentObject = WmiLateBindingObject;
            IsEmbedded = true;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(114859914));
        }
    }

	public sealed class DelegatingTypeConverter : TypeConverter
    {
        // subclass to manage special values in the property grid.
        private readonly TypeConverter baseConverter;
        private readonly Type enumType;

        public DelegatingTypeConverter(Type type)
        {
            baseConverter = TypeDescriptor.GetConverter(type);
            enumType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return baseConverter.CanConvertTo(context, destType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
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

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
			if ((enumType.BaseType == typeof(System.Enum)))
            {
                if ((value != null) && (value.GetType() == destinationType))
                {
                    return value;
                }
                if (((value == null)
                            && ((context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return ResourceStrings.GetString(114825743);
                }
                else
                {
                    return baseConverter.ConvertTo(context, culture, value, destinationType);
                }
            }
            if (((enumType == typeof(bool))
                        && (enumType.BaseType == typeof(System.ValueType))))
            {
                if (((value == null)
                            && ((context != null)
                            && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))))
                {
                    return "";
                }
                else
                {
                    return baseConverter.ConvertTo(context, culture, value, destinationType);
                }
            }
            if (((context != null)
                        && (context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false)))
            {
                return "";
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

    // <summary>
    // Embedded class to represent WMI system Properties.
    // </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class ExpandableWmiObject
    {
        private ManagementBaseObject PrivateLateBoundObject;

        public ExpandableWmiObject(System.Management.ManagementBaseObject managedObject)
        {
            PrivateLateBoundObject = managedObject;
        }
    }

    // Collection class for the WMI objects.
    public sealed class WmiObjectCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        private System.Management.ManagementObjectCollection privColObj;

        public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection)
        {
            privColObj = objCollection;
        }

        public int Count => privColObj.Count;

        public bool IsSynchronized => privColObj.IsSynchronized;

        public object SyncRoot => this;

        public void CopyTo(Array objArray, int arrIndex)
        {
            privColObj.CopyTo(objArray, arrIndex);
            for (int i = 0; (i < objArray.Length); i++)
            {
                objArray.SetValue(new WmiInstance9(((System.Management.ManagementObject)(objArray.GetValue(i)))), i);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new WmiObjectEnumerator(privColObj.GetEnumerator());
        }

        public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
        {

            private System.Management.ManagementObjectCollection.ManagementObjectEnumerator privObjEnum;

            public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
            {
                privObjEnum = objEnum;
            }

            public object Current => new WmiInstance9(((System.Management.ManagementObject)(privObjEnum.Current)));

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
}

internal partial class WmiInstance9
{
	// The WMI class and its namespace were named in the generated half, which is lost.
	private const string CreatedWmiNamespace = null;

	private const string CreatedClassName = null;

	private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
	{
		Initialize();
		if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
		{
			throw new System.ArgumentException(ResourceStrings.GetString(114859914));
		}

		PrivateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
		PrivateSystemProperties = new ExpandableWmiObject(PrivateLateBoundObject);
		CurrentObject = PrivateLateBoundObject;
	}

	private void Initialize()
	{
		AutoCommitProp = true;
		IsEmbedded = false;
	}

	private static string ConstructPath(string keynameGroupComponent, string keynamePartComponent, string keynamePartComponentClassName, string keynamePartComponentNamespace)
		=> WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "NameGroupComponent", keynameGroupComponent, "NamePartComponent", keynamePartComponent, "NamePartComponentClassName", keynamePartComponentClassName, "NamePartComponentNamespace", keynamePartComponentNamespace);

	private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
