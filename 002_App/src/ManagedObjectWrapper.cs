using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class ManagedObjectWrapper : Component
{
	private static ManagementScope staticScope;

	private ManagedObjectWrapper.ManagementPropertiesHolder systemProperties;

	private ManagementObject lateBoundObject;

	private bool autoCommit;

	private ManagementBaseObject embeddedObject;

	private ManagementBaseObject currentObject;

	private bool isEmbedded;

	public ManagedObjectWrapper()
	{
		InitializeObject(null, null, null);
	}

	public ManagedObjectWrapper(ManagementPath path, ManagementPath o)
	{
		InitializeObject(null, new ManagementPath(ConstructPath(path, o)), null);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path, ManagementPath o)
	{
		InitializeObject(scope, new ManagementPath(ConstructPath(path, o)), null);
	}

	public ManagedObjectWrapper(ManagementPath path, ObjectGetOptions options)
	{
		InitializeObject(null, path, options);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path)
	{
		InitializeObject(scope, path, null);
	}

	public ManagedObjectWrapper(ManagementPath path)
	{
		InitializeObject(null, path, null);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
	{
		InitializeObject(scope, path, options);
	}

	public ManagedObjectWrapper(ManagementObject theObject)
	{
		Initialize();
		if (!CheckIfProperClass(theObject))
		{
			throw new ArgumentException(ResourceStrings.tds(114859914));
		}
		this.lateBoundObject = theObject;
		this.systemProperties = new ManagedObjectWrapper.ManagementPropertiesHolder(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	public ManagedObjectWrapper(ManagementBaseObject theObject)
	{
		Initialize();
		if (!CheckIfProperClass(theObject))
		{
			throw new ArgumentException(ResourceStrings.tds(114859914));
		}
		this.embeddedObject = theObject;
		this.systemProperties = new ManagedObjectWrapper.ManagementPropertiesHolder(theObject);
		this.currentObject = this.embeddedObject;
		this.isEmbedded = true;
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ManagementPropertiesHolder
	{
		private ManagementBaseObject managedObject;

		public ManagementPropertiesHolder(ManagementBaseObject managedObject)
		{
			this.managedObject = managedObject;
		}
	}

	public sealed class ManagementObjectWrapperCollection : ICollection, IEnumerable
	{
		private ManagementObjectCollection collection;

		public ManagementObjectWrapperCollection(ManagementObjectCollection collection)
		{
			this.collection = collection;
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

		public void CopyTo(Array array, int index)
		{
			this.collection.CopyTo(array, index);
			int num = 0;
			while (num < array.Length)
			{
				array.SetValue(new ManagedObjectWrapper((ManagementObject)array.GetValue(num)), num);
				num++;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new ManagedObjectWrapper.ManagementObjectWrapperCollection.ManagementObjectWrapperEnumerator(this.collection.GetEnumerator());
		}

		public sealed class ManagementObjectWrapperEnumerator : IEnumerator
		{
			private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

			public ManagementObjectWrapperEnumerator(ManagementObjectCollection.ManagementObjectEnumerator enumerator)
			{
				this.enumerator = enumerator;
			}

			public object Current
			{
				get
				{
					return new ManagedObjectWrapper((ManagementObject)this.enumerator.Current);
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

	public sealed class DelegatingTypeConverter : TypeConverter
	{
		public DelegatingTypeConverter(Type type)
		{
			this.baseConverter = TypeDescriptor.GetConverter(type);
			this.baseType = type;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			return this.baseConverter.CanConvertFrom(context, t);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type t)
		{
			return this.baseConverter.CanConvertTo(context, t);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object v)
		{
			return this.baseConverter.ConvertFrom(context, info, v);
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary dictionary)
		{
			return this.baseConverter.CreateInstance(context, dictionary);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return this.baseConverter.GetCreateInstanceSupported(context);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object val, Attribute[] atts)
		{
			return this.baseConverter.GetProperties(context, val, atts);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return this.baseConverter.GetPropertiesSupported(context);
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValues(context);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValuesExclusive(context);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return this.baseConverter.GetStandardValuesSupported(context);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object value, Type type)
		{
			if (this.baseType.BaseType == typeof(Enum))
			{
				if (value != null && value.GetType() == type)
				{
					return value;
				}
				if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
				{
					return ResourceStrings.tds(114825743);
				}
				return this.baseConverter.ConvertTo(context, info, value, type);
			}
			if (this.baseType == typeof(bool) && this.baseType.BaseType == typeof(ValueType))
			{
				if (value == null && context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
				{
					return string.Empty;
				}
				return this.baseConverter.ConvertTo(context, info, value, type);
			}
			if (context != null && !context.PropertyDescriptor.ShouldSerializeValue(context.Instance))
			{
				return string.Empty;
			}
			return this.baseConverter.ConvertTo(context, info, value, type);
		}

		private TypeConverter baseConverter;

		private Type baseType;
	}
}

internal partial class ManagedObjectWrapper
{
	// The WMI class and its namespace were named in the generated half, which is lost.
	private const string CreatedWmiNamespace = null;

	private const string CreatedClassName = null;

	private void InitializeObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
	{
		Initialize();
		if (path != null && !WmiHelpers.IsClass(scope, path, options, CreatedClassName))
		{
			throw new ArgumentException(ResourceStrings.tds(114859914));
		}

		this.lateBoundObject = new ManagementObject(scope, path, options);
		this.systemProperties = new ManagedObjectWrapper.ManagementPropertiesHolder(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	private void Initialize()
	{
		this.autoCommit = true;
		this.isEmbedded = false;
	}

	private static string ConstructPath(ManagementPath path, ManagementPath o)
		=> WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "Path", path, "O", o);

	private bool CheckIfProperClass(ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);
}

internal struct ByteMemoryWrapper2
{
	public ByteMemoryWrapper2(ReadOnlyMemory<byte> initialMemory)
	{
        memory = initialMemory;
    }

	private ReadOnlyMemory<byte> memory;
}
