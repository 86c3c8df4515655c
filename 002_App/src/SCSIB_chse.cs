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

internal sealed partial class LimitedStream : Stream
{
	private LimitedStream(bool leaveOpen, long length, Stream stream, Crc32State checksum)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(ResourceStrings.tds(114847487));
		}
		this.innerStream = stream;
		this.checksum = (checksum ?? new Crc32State());
		this.limit = length;
		this.leaveOpen = leaveOpen;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = count;
		long num2;
		if (Unlimited != this.limit)
		{
			if (checksum.oml() >= this.limit)
			{
				return 0;
			}
			num2 = this.limit - checksum.oml();
			if (num2 < count)
			{
				num = (int)num2;
			}
		}
		int num3 = innerStream.Read(buffer, offset, num);
		if (num3 > 0)
		{
			checksum.oml(buffer, offset, num3);
		}
		return num3;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		int num = count;
		if (num > 0)
		{
			checksum.oml(buffer, offset, count);
		}
		innerStream.Write(buffer, offset, count);
	}

	public override bool CanRead
	{
		get
		{
			return innerStream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return innerStream.CanWrite;
		}
	}

	public override void Flush()
	{
		innerStream.Flush();
	}

	public override long Length
	{
		get
		{
			if (Unlimited == this.limit)
			{
				return innerStream.Length;
			}
			return this.limit;
		}
	}

	public override long Position
	{
		get
		{
			return checksum.oml();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Close()
	{
		base.Close();
		vfm();
	}

	private readonly Stream innerStream;

	private readonly Crc32State checksum;

	private bool leaveOpen;

	private readonly long limit = -99L;

	private static readonly long Unlimited = -99L;
}

internal sealed partial class Sha1Hasher
{
    private byte[] wordBuffer;

    private int wordBufferOffset;

    private long byteCount;

    private uint h1;

    private uint h2;

    private uint h3;

    private uint h4;

    private uint h5;

    private uint[] words = new uint[80];

    private int wordOffset;

    public Sha1Hasher()
    {
        this.wordBuffer = new byte[4];
        this.ajug();
    }

    public Sha1Hasher(Sha1Hasher other)
    {
        this.vfx(other);
    }
}

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed partial class ProtocolSession
{
	public BlockFactory strength = BlockFactory.Default;

	public byte[] payload;

	public int payloadOffset;

	public int payloadLength;

	public long payloadPosition;

	public byte[] digest;

	public int digestOffset;

	public int digestLength;

	public long sessionLength;

	public string label;

	internal DeflateEncoder state;

	internal ReaderState table;

	internal uint flags;

	public int level = 15;

	public ChecksumState2 context;

	public ProtocolSession()
	{
	}

	public ProtocolSession(CompressionLevel type)
	{
		switch (type)
		{
			case CompressionLevel.Compress:
				{
					if (this.vgt() != 0)
					{
						throw new CompressionException(ResourceStrings.tds(114865050));
					}
					break;
				}
			case CompressionLevel.Decompress:
				{
					if (this.vgq() != 0)
					{
						throw new CompressionException(ResourceStrings.tds(114865151));
					}
					break;
				}
			default:
				{
					throw new CompressionException(ResourceStrings.tds(114865108));
				}
		}
	}
}

internal sealed class SecureStringHolder : DisposableBase, IDisposable
{
    private SecureString secureString;

    public SecureStringHolder()
    {
        this.secureString = new SecureString();
    }

    public void Dispose()
    {
        secureString.Dispose();
        secureString = null;
    }
}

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
		ajuu(null, null, null);
	}

	public ManagedObjectWrapper(ManagementPath path, ManagementPath o)
	{
		ajuu(null, new ManagementPath(vio(path, o)), null);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path, ManagementPath o)
	{
		ajuu(scope, new ManagementPath(vio(path, o)), null);
	}

	public ManagedObjectWrapper(ManagementPath path, ObjectGetOptions options)
	{
		ajuu(null, path, options);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path)
	{
		ajuu(scope, path, null);
	}

	public ManagedObjectWrapper(ManagementPath path)
	{
		ajuu(null, path, null);
	}

	public ManagedObjectWrapper(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
	{
		ajuu(scope, path, options);
	}

	public ManagedObjectWrapper(ManagementObject theObject)
	{
		ajur();
		if (!vio(theObject))
		{
			throw new ArgumentException(ResourceStrings.tds(114859914));
		}
		this.lateBoundObject = theObject;
		this.systemProperties = new ManagedObjectWrapper.ManagementPropertiesHolder(this.lateBoundObject);
		this.currentObject = this.lateBoundObject;
	}

	public ManagedObjectWrapper(ManagementBaseObject theObject)
	{
		ajur();
		if (!vio(theObject))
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

internal struct ByteMemoryWrapper2
{
	public ByteMemoryWrapper2(ReadOnlyMemory<byte> initialMemory)
	{
        memory = initialMemory;
    }

	private ReadOnlyMemory<byte> memory;
}

internal static class GeneratedTaskTypes
{
	internal sealed class AwaitableIntStateA : AwaitableBase<int>, IAsyncMarker, IResultSource<int>, IContinuable, IStateMachineBox
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int counter;

		public int value;

		private int index;

		private int count;

		private IResultSource<int> source;

		private int result;

		[DebuggerHidden]
		public AwaitableIntStateA(int state)
		{
			this.state = state;
			this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}
	}

	internal sealed class AwaitableIntStateB : AwaitableBase<int>, IAsyncMarker, IResultSource<int>, IContinuable, IStateMachineBox
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int counter;

		[DebuggerHidden]
		public AwaitableIntStateB(int state)
		{
			this.state = state;
			this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}
	}

	internal sealed class AwaitableIntStateC : AwaitableBase<int>, IAsyncMarker, IResultSource<int>, IContinuable, IStateMachineBox
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int counter;

		public int value;

		private int index;

		private IResultSource<int> source;

		[DebuggerHidden]
		public AwaitableIntStateC(int state)
		{
			this.state = state;
			this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}
	}
}

internal sealed class ResourceReleaser : BlockTransform
{
	public ResourceReleaser(CodecBase codec)
	{
        this.codec = codec;
    }

	public override void Dispose()
	{
		codec.__n928823212a44bf72415821cb();
	}

	private readonly CodecBase codec;
}
