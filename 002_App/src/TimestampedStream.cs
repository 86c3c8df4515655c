/*
 * Wraps the ArchiveEntryStream in Source and passes write, length and position straight through,
 * while CanRead and CanSeek come from its own flags. It also carries entry metadata: a nullable
 * LastModified time, a name, a comment, flags and a header size.
 */
using System;
using System.IO;
using System.Text;

internal sealed partial class TimestampedStream : Stream
{
	public override bool CanRead
	{
		get
		{
			return this.canRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.canSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.Source.CanWrite;
		}
	}

	public override long Length
	{
		get
		{
			return this.Source.Length;
		}
	}

	public override long Position
	{
		get
		{
			return this.Source.Position;
		}
		set
		{
			this.Source.Position = value;
		}
	}

	public DateTime? LastModified;

	private int headerSize;

	internal ArchiveEntryStream Source;

	private bool canSeek;

	private bool canRead;

	private string entryName;

	private string entryComment;

	private int entryFlags;

	internal static readonly DateTime DefaultTimestamp;

	internal static readonly Encoding DefaultEncoding;
}
