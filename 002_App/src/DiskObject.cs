using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using Ralverio.ImageMounter.IO.Native;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class DiskObject : Component
{
	private static global::System.Management.ManagementScope staticScope;

	private DiskObject.PropertyHolder2 systemProperties;

	private global::System.Management.ManagementObject lateBoundObject;

	private bool autoCommit;

	private global::System.Management.ManagementBaseObject embeddedObject;

	private global::System.Management.ManagementBaseObject currentObject;

	private bool isEmbedded;

	public DiskObject()
	{
		this.InitializeObject(null, null, null);
	}

	public DiskObject(string a)
	{
		this.InitializeObject(null, new global::System.Management.ManagementPath(this.ConstructPath(a)), null);
	}

	public DiskObject(global::System.Management.ManagementScope a, string e)
	{
		this.InitializeObject(a, new global::System.Management.ManagementPath(this.ConstructPath(e)), null);
	}

	public DiskObject(global::System.Management.ManagementPath a, global::System.Management.ObjectGetOptions e)
	{
		this.InitializeObject(null, a, e);
	}

	public DiskObject(global::System.Management.ManagementScope a, global::System.Management.ManagementPath e)
	{
		this.InitializeObject(a, e, null);
	}

	public DiskObject(global::System.Management.ManagementPath a)
	{
		this.InitializeObject(null, a, null);
	}

	public DiskObject(global::System.Management.ManagementScope a, global::System.Management.ManagementPath e, global::System.Management.ObjectGetOptions @as)
	{
		this.InitializeObject(a, e, @as);
	}

	public DiskObject(global::System.Management.ManagementObject a)
	{
		this.Initialize();
		if (!this.CheckIfProperClass((global::System.Management.ManagementBaseObject)a))
		{
			throw new ArgumentException();
		}
		this.lateBoundObject = a;
		this.systemProperties = new DiskObject.PropertyHolder2(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	public DiskObject(global::System.Management.ManagementBaseObject a)
	{
		this.Initialize();
		if (!this.CheckIfProperClass(a))
		{
			throw new ArgumentException();
		}
		this.embeddedObject = a;
		this.systemProperties = new DiskObject.PropertyHolder2(a);
		this.currentObject = this.embeddedObject;
		this.isEmbedded = true;
	}

	[Browsable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Description("The Signature property is used to identify a disk. It can be used to identify a shared resource. ")]
	[TypeConverter(typeof(DiskObject.ObjectTypeConverter))]
	public uint Signature
	{
		get
		{
			if (this.currentObject[ResourceStrings.tds(114820195)] == null)
			{
				return Convert.ToUInt32(0);
			}
			return (uint)this.currentObject[ResourceStrings.tds(114820195)];
		}
	}

	protected override void Dispose(bool a)
	{
		if (a)
		{
			this.lateBoundObject?.Dispose();
		}
	}

	[SupportedOSPlatform("windows")]
	public override string ToString()
	{
		return $"{this.adlw}{ResourceStrings.tds(115031617)}{this.DeviceID}{ResourceStrings.tds(114899334)}{string.Join(ResourceStrings.tds(114899334), NativeFileIO.EnumerateDiskVolumesMountPoints(this.DeviceID))}{ResourceStrings.tds(114899351)}";
	}

	public sealed class ManagementObjectList : ICollection, IEnumerable
	{
		public ManagementObjectList(global::System.Management.ManagementObjectCollection a)
		{
			this.objectCollection = a;
		}

		public int Count => this.objectCollection.Count;

		public bool IsSynchronized => this.objectCollection.IsSynchronized;

		public object SyncRoot => this;

		public void CopyTo(Array a, int e)
		{
			this.objectCollection.CopyTo(a, e);
			int num = 0;
			while (num < a.Length)
			{
				a.SetValue(new DiskObject((global::System.Management.ManagementObject)a.GetValue(num)), num);
				num++;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new ManagementObjectList.Enumerator2(this.objectCollection.GetEnumerator());
		}

		private global::System.Management.ManagementObjectCollection objectCollection;

		public sealed class Enumerator2 : IEnumerator
		{
			public Enumerator2(global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator a)
			{
				this.enumerator = a;
			}

			public object Current => new DiskObject((global::System.Management.ManagementObject)this.enumerator.Current);

			public bool MoveNext()
			{
				return this.enumerator.MoveNext();
			}

			public void Reset()
			{
				this.enumerator.Reset();
			}

			private global::System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class PropertyHolder2
	{
		public PropertyHolder2(global::System.Management.ManagementBaseObject a)
		{
			this.managementObject = a;
		}

		private global::System.Management.ManagementBaseObject managementObject;
	}

	public sealed class ObjectTypeConverter : TypeConverter
	{
		public ObjectTypeConverter(Type a)
		{
			this.baseConverter = TypeDescriptor.GetConverter(a);
			this.baseType = a;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext a, Type e)
		{
			return this.baseConverter.CanConvertFrom(a, e);
		}

		public override bool CanConvertTo(ITypeDescriptorContext a, Type e)
		{
			return this.baseConverter.CanConvertTo(a, e);
		}

		public override object ConvertFrom(ITypeDescriptorContext a, CultureInfo e, object @as)
		{
			return this.baseConverter.ConvertFrom(a, e, @as);
		}

		public override object CreateInstance(ITypeDescriptorContext a, IDictionary e)
		{
			return this.baseConverter.CreateInstance(a, e);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext a)
		{
			return this.baseConverter.GetCreateInstanceSupported(a);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext a, object e, Attribute[] @as)
		{
			return this.baseConverter.GetProperties(a, e, @as);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext a)
		{
			return this.baseConverter.GetPropertiesSupported(a);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext a)
		{
			return this.baseConverter.GetStandardValues(a);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext a)
		{
			return this.baseConverter.GetStandardValuesExclusive(a);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext a)
		{
			return this.baseConverter.GetStandardValuesSupported(a);
		}

		public override object ConvertTo(ITypeDescriptorContext a, CultureInfo e, object @as, Type by)
		{
			if (this.baseType.BaseType == typeof(Enum))
			{
				if (@as != null && @as.GetType() == by)
				{
					return @as;
				}
				if (@as == null && a != null && !a.PropertyDescriptor.ShouldSerializeValue(a.Instance))
				{
					return ResourceStrings.tds(114825743);
				}
				return this.baseConverter.ConvertTo(a, e, @as, by);
			}
			else
			{
				if (this.baseType == typeof(bool) && this.baseType.BaseType == typeof(ValueType))
				{
					if (@as == null && a != null && !a.PropertyDescriptor.ShouldSerializeValue(a.Instance))
					{
						return string.Empty;
					}
					return this.baseConverter.ConvertTo(a, e, @as, by);
				}
				if (a != null && !a.PropertyDescriptor.ShouldSerializeValue(a.Instance))
				{
					return string.Empty;
				}
				return this.baseConverter.ConvertTo(a, e, @as, by);
			}
		}

		private TypeConverter baseConverter;

		private Type baseType;
	}

	private const string CreatedWmiNamespace = @"root\cimv2";

	private const string CreatedClassName = "Win32_DiskDrive";

	public string adlw => (string)this.currentObject["Caption"];

	/// <summary>
	/// Device path of the disk.
	/// </summary>
	public string DeviceID => (string)this.currentObject["DeviceID"];

	private void InitializeObject(global::System.Management.ManagementScope a, global::System.Management.ManagementPath e, global::System.Management.ObjectGetOptions @as)
	{
		this.Initialize();
		if (e != null && !WmiHelpers.IsClass(a, e, @as, CreatedClassName))
		{
			throw new ArgumentException();
		}
		this.lateBoundObject = new global::System.Management.ManagementObject(a, e, @as);
		this.systemProperties = new DiskObject.PropertyHolder2(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	private void Initialize()
	{
		this.autoCommit = true;
		this.isEmbedded = false;
	}

	private string ConstructPath(string a) => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "DeviceID", a);

	private bool CheckIfProperClass(global::System.Management.ManagementBaseObject a) => WmiHelpers.IsClass(a, CreatedClassName);
}
