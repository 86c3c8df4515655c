using System;
using System.Text;
using System.Collections;
using System.Management;
using System.ComponentModel;


[System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiObject5 : System.ComponentModel.Component
{

	// Private property to hold the WMI namespace in which the class resides.
	private static System.Management.ManagementScope managementScope;

	// Private variables to hold the embedded property representing the instance.
	private WmiEmbeddedObject systemProperties;
	private System.Management.ManagementObject lateBoundObject;
	private bool autoCommit;


	// The embedded WMI object, if any
	private System.Management.ManagementBaseObject embeddedObject;

	// The current WMI object used
	private System.Management.ManagementBaseObject currentObject;

	// Flag to indicate if the instance is an embedded object.
	private bool isEmbedded;


	// Below are different overloads of constructors to initialize an instance of the class with a WMI object.
	public WmiObject5()
	{
		this.InitializeObject((System.Management.ManagementScope)null, (System.Management.ManagementPath)null, (System.Management.ObjectGetOptions)null);
	}

	public WmiObject5(string keyName)
	{
		this.InitializeObject((System.Management.ManagementScope)null, new System.Management.ManagementPath(ConstructPath(keyName)), (System.Management.ObjectGetOptions)null);
	}

	public WmiObject5(System.Management.ManagementScope scope, string keyName)
	{
		this.InitializeObject(scope, new System.Management.ManagementPath(ConstructPath(keyName)), (System.Management.ObjectGetOptions)null);
	}

	public WmiObject5(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
	{
		this.InitializeObject((System.Management.ManagementScope)null, path, getOptions);
	}

	public WmiObject5(System.Management.ManagementScope scope, System.Management.ManagementPath path)
	{
		this.InitializeObject(scope, path, (System.Management.ObjectGetOptions)null);
	}

	public WmiObject5(System.Management.ManagementPath path)
	{
		this.InitializeObject((System.Management.ManagementScope)null, path, (System.Management.ObjectGetOptions)null);
	}

	public WmiObject5(System.Management.ManagementScope scope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
	{
		this.InitializeObject(scope, path, getOptions);
	}

	public WmiObject5(System.Management.ManagementObject theObject)
	{
		this.Initialize();
		if (this.CheckIfProperClass(theObject))
		{
			this.lateBoundObject = theObject;
			this.systemProperties = new WmiEmbeddedObject(this.lateBoundObject);
			this.currentObject = this.lateBoundObject;
		}
		else
		{
			throw new System.ArgumentException(ResourceStrings.GetString(114859914));
		}
	}

	public WmiObject5(System.Management.ManagementBaseObject theObject)
	{
		this.Initialize();
		if (this.CheckIfProperClass(theObject))
		{
			this.embeddedObject = theObject;
			this.systemProperties = new WmiEmbeddedObject(theObject);
			this.currentObject = this.embeddedObject;
			this.isEmbedded = true;
		}
		else
		{
			throw new System.ArgumentException(ResourceStrings.GetString(114859914));
		}
	}

	// Enumerator implementation for enumerating instances of the class.
	public sealed class WmiObjectCollection : System.Collections.ICollection
	{

		private System.Management.ManagementObjectCollection collection;

		public WmiObjectCollection(System.Management.ManagementObjectCollection objCollection)
		{
			this.collection = objCollection;
		}

		public int Count
		{
			get
			{
				return this.collection.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return this.collection.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			this.collection.CopyTo(array, index);
			for (int i = 0; i < array.Length; i++)
			{
				array.SetValue(new WmiObject5((System.Management.ManagementObject)array.GetValue(i)), i);
				continue;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new WmiObject5.WmiObjectCollection.WmiObjectEnumerator(this.collection.GetEnumerator());
		}

		public sealed class WmiObjectEnumerator : System.Collections.IEnumerator
		{

			private System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;

			public WmiObjectEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
			{
				this.enumerator = objEnum;
			}

			public object Current
			{
				get
				{
					return new WmiObject5((System.Management.ManagementObject)this.enumerator.Current);
				}
			}

			public bool MoveNext()
			{
				return this.enumerator.MoveNext();
			}

			public void Reset()
			{
				this.enumerator.Reset();
			}

		}

	}

	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public sealed class WmiEmbeddedObject
	{

		private System.Management.ManagementBaseObject lateBoundObject;

		public WmiEmbeddedObject(System.Management.ManagementBaseObject managedObject)
		{
			this.lateBoundObject = managedObject;
		}

	}

	// TypeConverter to handle null values for ValueType properties
	public sealed class WmiTypeConverter : System.ComponentModel.TypeConverter
	{

		private System.ComponentModel.TypeConverter baseConverter;

		private System.Type baseType;

		public WmiTypeConverter(System.Type type)
		{
			this.baseConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
			this.baseType = type;
		}

		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
		{
			return this.baseConverter.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
		{
			return this.baseConverter.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			return this.baseConverter.ConvertFrom(context, culture, value);
		}

		public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
		{
			return this.baseConverter.CreateInstance(context, dictionary);
		}

		public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return this.baseConverter.GetCreateInstanceSupported(context);
		}

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributeVar)
		{
			return this.baseConverter.GetProperties(context, value, attributeVar);
		}

		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return this.baseConverter.GetPropertiesSupported(context);
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValues(context);
		}

		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValuesExclusive(context);
		}

		public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValuesSupported(context);
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			if (this.baseType.BaseType == typeof(System.Enum))
			{
				if (value != null && value.GetType() == destinationType)
				{
					return value;
				}
				if (value == null)
				{
					if (context != null)
					{
						if (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
						{
							return ResourceStrings.GetString(114825743);
						}
					}
				}
				return this.baseConverter.ConvertTo(context, culture, value, destinationType);
			}
			else if (this.baseType == typeof(bool) && this.baseType.BaseType == typeof(System.ValueType))
			{
				if (value == null)
				{
					if (context != null)
					{
						if (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
						{
							return string.Empty;
						}
					}
				}
				return this.baseConverter.ConvertTo(context, culture, value, destinationType);
			}
			if (context != null)
			{
				if (!context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
				{
					return string.Empty;
				}
			}
			return this.baseConverter.ConvertTo(context, culture, value, destinationType);
		}

	}

}

internal partial class WmiObject5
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

		this.lateBoundObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
		this.systemProperties = new WmiEmbeddedObject(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	private void Initialize()
	{
		autoCommit = true;
		isEmbedded = false;
	}

	private static string ConstructPath(string keyName)
		=> WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Name", keyName);

	private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}
