/*
 * Exposes a forward-only readable stream: CanRead is true, CanSeek and CanWrite are false, and
 * Length and Position throw NotSupportedException, so callers must read sequentially without
 * asking for size or offset. Its fields hold a segment list, queues of integer chunk indices, lock
 * objects and an AutoResetEvent for use across threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class ChunkedWriteStream : Stream
{
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanRead
	{
		get
		{
			return true;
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

	private static readonly int chunkSize;

	private static readonly int maxChunks;

	private List<DataSegment> segments;

	private bool isClosed;

	private bool isFlushed;

	private Stream baseStream;

	private int pendingWrites;

	private int completedWrites;

	private AutoResetEvent chunkReady;

	private object segmentLock;

	private bool isStarted;

	private bool isFinished;

	private int readIndex;

	private int writeIndex;

	private int chunkCount;

	private int bufferOffset;

	private int bufferLength;

	private ByteSource source;

	private object queueLock;

	private Queue<int> freeChunks;

	private Queue<int> readyChunks;

	private long totalLength;

	private ArchiveKeyring keyring;

	/// <summary>
	/// Marked volatile so an exception stored on one thread is seen by reads on another without
	/// taking a lock.
	/// </summary>
	private volatile Exception workerException;

	private bool isDisposed;

	private object syncRoot;

	private ChunkState state;

	private ArchiveSettings settings;
}
