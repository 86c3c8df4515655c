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

internal sealed partial class ArchiveStream : Stream
{
	public ArchiveStream(string a)
	{
		Stream stream = File.Open(a, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
		this.juo(stream, false, a);
	}

	public ArchiveStream(Stream a, bool e)
	{
		this.juo(a, e, null);
	}

	public override string ToString()
	{
		return string.Format(ResourceStrings.tds(114836737), this.fileName, this.leaveOpen);
	}

	public override void Write(byte[] a, int e, int @as)
	{
		if (this.isDisposed)
		{
			this.isFaulted = true;
			throw new InvalidOperationException(ResourceStrings.tds(114837030));
		}
		if (a == null)
		{
			this.isFaulted = true;
			throw new ArgumentNullException(ResourceStrings.tds(114836968));
		}
		if (this.currentEntry == null)
		{
			this.isFaulted = true;
			throw new InvalidOperationException(ResourceStrings.tds(114836963));
		}
		if (this.currentEntry.gqg())
		{
			this.isFaulted = true;
			throw new InvalidOperationException(ResourceStrings.tds(114836526));
		}
		if (this.entryPending)
		{
			this.juo(false);
		}
		if (@as != 0)
		{
			this.entryStream.Write(a, e, @as);
		}
	}

	protected override void Dispose(bool a)
	{
		if (this.isDisposed)
		{
			return;
		}
		if (a && !this.isFaulted)
		{
			this.aigb();
			this.directoryWritten = ArchiveWriter.dkt(this.outputStream, this.entries.Values, 1u, this.compressionMode, this.jvc(), new ProgressHandler(this));
			Stream stream = null;
			ZipWrapper @as = this.outputStream as ZipWrapper;
			if (@as != null)
			{
				stream = @as.qra();
				@as.Dispose();
			}
			else
			{
				stream = this.outputStream;
			}
			if (!this.leaveOpen)
			{
				stream.Dispose();
			}
			this.outputStream = null;
		}
		this.isDisposed = true;
	}

	public override bool CanRead => false;

	public override bool CanSeek => false;

	public override bool CanWrite => true;

	public override long Length => throw new NotSupportedException();

	public override long Position
	{
		get
		{
			return this.outputStream.Position;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override void Flush()
	{
	}

	public override int Read(byte[] a, int e, int @as)
	{
		throw new NotSupportedException(ResourceStrings.tds(114900863));
	}

	public override long Seek(long a, SeekOrigin e)
	{
		throw new NotSupportedException(ResourceStrings.tds(114836671));
	}

	public override void SetLength(long a)
	{
		throw new NotSupportedException();
	}

	private int recordCount;

	private ChecksumState2 checksumState;

	private BlockFactory blockFactory;

	private BlockWriter blockWriter;

	private AccessMode accessMode;

	private FormatParser formatParser;

	internal string archiveName;

	private string description;

	private Stream outputStream;

	private FileRecord2 currentEntry;

	internal CompressionMode compressionMode;

	private Dictionary<string, FileRecord2> entries;

	private int entryCount;

	private FileHeader fileHeader;

	private Encoding encoding = Encoding.GetEncoding(ResourceStrings.tds(114843778));

	private bool leaveOpen;

	private int bufferCount = 16;

	private bool isDisposed;

	private bool isFaulted;

	private bool entryStarted;

	private bool directoryWritten;

	private ZipWrapper zipWrapper;

	private Stream sourceStream;

	private Stream targetStream;

	private LimitedStream entryStream;

	private bool entryPending;

	private string fileName;

	private bool entryFinished;

	internal ThreadedWriteStream encryptionInfo;

	private long bytesWritten;
}
