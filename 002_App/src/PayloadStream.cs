/*
 * Wraps the ArchiveEntryStream in Payload and forwards read, write, length and position to it,
 * while seekability comes from its own flag instead of Payload.
 */
using System.IO;

internal sealed partial class PayloadStream : Stream
{
	public override bool CanRead
	{
		get
		{
			return this.Payload.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.isSeekable;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.Payload.CanWrite;
		}
	}

	public override long Length
	{
		get
		{
			// Length and Position each run an availability check before they reach Payload.
			this.EnsureLengthAvailable();
			return this.Payload.Length;
		}
	}

	public override long Position
	{
		get
		{
			this.EnsurePositionAvailable();
			return this.Payload.Position;
		}
		set
		{
			this.EnsurePositionAvailable();
			this.Payload.Position = value;
		}
	}

	internal ArchiveEntryStream Payload;

	private bool isSeekable;
}
