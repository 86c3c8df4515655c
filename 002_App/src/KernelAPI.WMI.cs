using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiObjectWrapper7 : Component
{
	private static ManagementScope staticScope;

	private ExpandableWmiObject systemProperties;

	private ManagementObject lateBoundObject;

	private bool autoCommit;

	private ManagementBaseObject embeddedObject;

	private ManagementBaseObject currentObject;

	private bool isEmbedded;

	public WmiObjectWrapper7()
	{
		InitializeObject(null, null, null);
	}

	public WmiObjectWrapper7(string keyValue)
	{
		InitializeObject(null, new ManagementPath(ConstructPath(keyValue)), null);
	}

	public WmiObjectWrapper7(ManagementScope scope, string keyValue)
	{
		InitializeObject(scope, new ManagementPath(ConstructPath(keyValue)), null);
	}

	public WmiObjectWrapper7(ManagementPath path, ObjectGetOptions getOptions)
	{
		InitializeObject(null, path, getOptions);
	}

	public WmiObjectWrapper7(ManagementScope scope, ManagementPath path)
	{
		InitializeObject(scope, path, null);
	}

	public WmiObjectWrapper7(ManagementPath path)
	{
		InitializeObject(null, path, null);
	}

	public WmiObjectWrapper7(ManagementScope scope, ManagementPath path, ObjectGetOptions getOptions)
	{
		InitializeObject(scope, path, getOptions);
	}

	public WmiObjectWrapper7(ManagementObject theObject)
	{
		Initialize();
		if (CheckIfProperClass(theObject))
		{
			lateBoundObject = theObject;
			systemProperties = new ExpandableWmiObject(lateBoundObject);
			currentObject = lateBoundObject;
			return;
		}
		throw new ArgumentException(ResourceStrings.tds(114859914));
	}

	public WmiObjectWrapper7(ManagementBaseObject theObject)
	{
		Initialize();
		if (CheckIfProperClass(theObject))
		{
			embeddedObject = theObject;
			systemProperties = new ExpandableWmiObject(theObject);
			currentObject = embeddedObject;
			isEmbedded = true;
			return;
		}
		throw new ArgumentException(ResourceStrings.tds(114859914));
	}

	public sealed class WmiObjectCollection : ICollection, IEnumerable
	{
		private ManagementObjectCollection objectCollection;

		public int Count
		{
			get
			{
				return objectCollection.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return objectCollection.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		public WmiObjectCollection(ManagementObjectCollection collection)
		{
			objectCollection = collection;
		}

		public void CopyTo(Array array, int index)
		{
			objectCollection.CopyTo(array, index);
			for (int i = 0; i < array.Length; i++)
			{
				array.SetValue(new WmiObjectWrapper7((ManagementObject)array.GetValue(i)), i);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new WmiObjectEnumerator(objectCollection.GetEnumerator());
		}

		public sealed class WmiObjectEnumerator : IEnumerator
		{
			private ManagementObjectCollection.ManagementObjectEnumerator objectEnumerator;

			public object Current
			{
				get
				{
					return new WmiObjectWrapper7((ManagementObject)objectEnumerator.Current);
				}
			}

			public WmiObjectEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
			{
				objectEnumerator = enumerator;
			}

			public bool MoveNext()
			{
				return objectEnumerator.MoveNext();
			}

			public void Reset()
			{
				objectEnumerator.Reset();
			}
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ExpandableWmiObject
	{
		private ManagementBaseObject baseObject;

		public ExpandableWmiObject(ManagementBaseObject managementObject)
		{
			baseObject = managementObject;
		}
	}

	public sealed class WmiObjectTypeConverter : TypeConverter
	{
		private TypeConverter baseConverter;

		private Type baseType;

		public WmiObjectTypeConverter(Type type)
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
			if (baseType.BaseType == typeof(Enum))
			{
				if (value != null && value.GetType() == destinationType)
				{
					return value;
				}
				if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
				{
					return ResourceStrings.tds(114825743);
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
}

internal partial class WmiObjectWrapper7
{
	// The WMI class and its namespace were named in the generated half, which is lost.
	private const string CreatedWmiNamespace = null;

	private const string CreatedClassName = null;

	private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
	{
		Initialize();
		if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
		{
			throw new ArgumentException(ResourceStrings.tds(114859914));
		}

		lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
		systemProperties = new ExpandableWmiObject(lateBoundObject);
		currentObject = lateBoundObject;
	}

	private void Initialize()
	{
		autoCommit = true;
		isEmbedded = false;
	}

	private static string ConstructPath(string keyValue)
		=> WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Value", keyValue);

	private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
