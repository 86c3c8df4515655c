/*
 * Holds a cipher state that selects AES when it is built and releases its symmetric algorithm on
 * dispose, and a record of block ranges. It also holds a forward-only stream over a Deflate
 * compression stream. That stream passes reads, writes and flushes through to the compressor,
 * refuses seeking and length, and fails once disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

internal sealed partial class CipherState : IDisposable
{
	private Algorithm algorithm;

	private KeyMaterial keyMaterial;

	private byte[] key;

	private byte[] iv;

	/// <summary>
	/// Static and volatile, so all instances share one value and each read sees the latest write
	/// from any thread.
	/// </summary>
	private static volatile Type providerType;

	private bool hasKey;

	private bool hasIV;

	private SymmetricAlgorithm cipher;

	public CipherState()
	{
		rdw(Algorithm.Aes);
	}

	public void Dispose()
	{
		// When no cipher has been created, disposal does nothing.
		IDisposable disposable = cipher;
		if (disposable != null)
		{
			disposable.Dispose();
		}
	}
}

internal sealed class FileRecord : RecordBase
{
	private byte flags;

	private BlockRange dataRange;

	private string name;

	private BlockRange indexRange;

	/// <summary>
	/// Starts as a shared empty array, so the field is never null before ranges are assigned.
	/// </summary>
	private BlockRange[] ranges = Array.Empty<BlockRange>();

	private BlockRange[] extents = Array.Empty<BlockRange>();
}

internal sealed class ProxyStream : Stream
{
	internal CompressionStream Transform;

	internal Stream innerStream;

	private bool disposed;

	public ProxyStream(Stream stream, CompressionLevel level, BlockFactory factory, bool leaveOpen)
	{
		innerStream = stream;
		// The leaveOpen flag goes to the compressor, which decides whether the wrapped stream is
		// closed with it.
		Transform = new CompressionStream(stream, level, factory, CompressionMethod.Deflate, leaveOpen);
	}

	public override bool CanRead
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(ResourceStrings.tds(114866474));
			}
			return Transform.baseStream.CanRead;
		}
	}

	public override bool CanSeek => false;

	public override bool CanWrite
	{
		get
		{
			if (disposed)
			{
				throw new ObjectDisposedException(ResourceStrings.tds(114866474));
			}
			return Transform.baseStream.CanWrite;
		}
	}

	public override void Flush()
	{
		if (disposed)
		{
			throw new ObjectDisposedException(ResourceStrings.tds(114866474));
		}
		Transform.Flush();
	}

	public override long Length => throw new NotSupportedException();

	public override long Position
	{
		get
		{
			// The position is taken from a counter in the compressor's state, chosen by its mode.
			// It is 0 when the mode is neither writer nor reader.
			if (Transform.mode == CompressionStream.StreamMode.Writer)
			{
				return Transform.zStream.vgh;
			}
			if (Transform.mode == CompressionStream.StreamMode.Reader)
			{
				return Transform.zStream.vgd;
			}
			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(ResourceStrings.tds(114866474));
		}
		return Transform.Read(buffer, offset, count);
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(ResourceStrings.tds(114866474));
		}
		Transform.Write(buffer, offset, count);
	}

	protected override void Dispose(bool disposing)
	{
		try
		{
			// The flag makes repeated Dispose calls no-ops, and the finally block runs base
			// cleanup even if the compressor's Dispose throws.
			if (!disposed)
			{
				if (disposing && Transform != null)
				{
					Transform.Dispose();
				}
				disposed = true;
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}
}
