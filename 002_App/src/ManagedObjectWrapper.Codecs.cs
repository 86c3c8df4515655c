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
