/*
 * Presents a forward-only readable stream: CanRead is true, CanSeek and CanWrite are false, and
 * Length and Position throw NotSupportedException. Its fields pair a free-block queue and a
 * filled-block queue of integer indices, each with its own lock object, plus a chunk list, an
 * AutoResetEvent, byte counters and a uint checksum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class PrefetchReadStream : Stream
{
	public override bool CanRead
	{
		get
		{
			return true;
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
			return false;
		}
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override long Position
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	private static readonly int bufferSize;

	private int pendingCount;

	private bool isStarted;

	private int readIndex;

	private int writeIndex;

	private int blockCount;

	private int blockSize;

	/// <summary>
	/// Marked volatile so a failure stored on one thread is visible to reads on another.
	/// </summary>
	private volatile Exception workerException;

	private bool isCompleted;

	private bool isDisposed;

	private Queue<int> freeBlocks;

	private Queue<int> filledBlocks;

	private List<DataChunk> chunks;

	private object freeLock;

	private object filledLock;

	private object stateLock;

	private AutoResetEvent dataAvailable;

	private long bytesRead;

	private long bytesWritten;

	private bool endOfStream;

	private uint checksum;

	private Stream baseStream;

	private StreamDecoder decoder;

	private int threadCount;

	private PrefetchState state;
}
