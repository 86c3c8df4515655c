using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiClassWrapper01 : Component
{
	private static readonly string wmiNamespace;

	private static readonly string wmiClassName;

	private static ManagementScope managementScope;

	private ObjectReference systemProperties;

	private ManagementObject lateBoundObject;

	private bool autoCommit;

	private ManagementBaseObject embeddedObject;

	private ManagementBaseObject currentObject;

	private bool isEmbedded;

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ObjectReference
	{
		private ManagementBaseObject baseObject;
	}

	public sealed partial class ObjectCollection : ICollection, IEnumerable
	{
		private ManagementObjectCollection collection;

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

		public sealed partial class ObjectEnumerator : IEnumerator
		{
			private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

			public object Current
			{
				get
				{
					return this.enumerator.Current;
				}
			}
		}
	}

	public sealed class ObjectConverter : TypeConverter
	{
		private TypeConverter baseConverter;

		private Type baseType;
	}
}
