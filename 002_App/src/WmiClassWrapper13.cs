using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Management;

[GeneratedCode("mgmtclassgen", "")]
internal sealed partial class WmiClassWrapper13 : Component
{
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

	public enum TransportKind
	{
		VMBus_Pipe,
		Hyper_V_Socket,
		NULL_ENUM_VALUE
	}

	public enum IpVersion
	{
		IPv4 = 4096,
		IPv6 = 4097,
		NULL_ENUM_VALUE = 0
	}

	public enum SuspendMode
	{
		None,
		Pause_Resume,
		NULL_ENUM_VALUE
	}

	public enum SerialPort
	{
		Default,
		COM1,
		COM2,
		None,
		NULL_ENUM_VALUE
	}

	public enum TestMode
	{
		Disable = 2,
		ProductionFallbackToTest,
		ProductionNoFallback,
		Test,
		NULL_ENUM_VALUE = 0
	}

	public enum ActivationState
	{
		Val__Off,
		On,
		OnAutoAssigned,
		NULL_ENUM_VALUE
	}
}
