using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class ThreadedWriteStream : Stream
{
    private List<OutputBlock> workItems;
    private bool leaveOpen;
    private bool handlingException;
    private Stream outputStream;
    private int bufferCount;
    private AutoResetEvent newlyProcessed;
    private bool isClosed;
    private bool firstWriteDone;
    private int currentIndex;
    private int lastFilled;
    private int lastWritten;
    private int latestProcessed;
    private int pendingCount;
    private Crc32State crc;
    private Queue<int> pendingQueue;
    private Queue<int> freeQueue;
    private long totalBytesWritten;
    private BlockFactory blockFactory;
    private volatile Exception pendingException;
    private bool hasFaulted;
    private ChecksumState2 checksum;
    private int bufferSize = DefaultBufferSize;
    private object latestLock = new object();
    private object outputLock = new object();
    private object eventLock = new object();
    private ThreadingMode threadingMode = ThreadingMode.Default;

    public ThreadedWriteStream(Stream stream, BlockFactory factory, ChecksumState2 checksum, bool leaveOpen)
    {
        outputStream = stream;
        blockFactory = factory;
        SetChecksum(checksum);
        this.leaveOpen = leaveOpen;
        ConfigureBuffers(16);
    }

    private static readonly int DefaultBufferSize = 65536;
    private static readonly int BufferPairsPerCore = 4;

    public override void Write(byte[] buffer, int offset, int count)
    {
        bool mustWait = false;

        if (isClosed)
        {
            throw new InvalidOperationException();
        }

        if (pendingException != null)
        {
            hasFaulted = true;
            var ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (count == 0)
        {
            return;
        }

        if (!firstWriteDone)
        {
            InitializeBuffers();
            firstWriteDone = true;
        }

        do
        {
            EmitPendingBuffers(false, mustWait);
            mustWait = false;
            int index = -1;

            if (currentIndex >= 0)
            {
                index = currentIndex;
            }
            else
            {
                if (freeQueue.Count == 0)
                {
                    mustWait = true;
                    continue;
                }

                index = freeQueue.Dequeue();
                lastFilled++;
            }

            var workItem = workItems[index];
            int chunk = workItem.inputBuffer.Length - workItem.inputLength > count ? count : workItem.inputBuffer.Length - workItem.inputLength;
            workItem.sequence = lastFilled;
            Buffer.BlockCopy(buffer, offset, workItem.inputBuffer, workItem.inputLength, chunk);
            count -= chunk;
            offset += chunk;
            workItem.inputLength += chunk;

            if (workItem.inputLength == workItem.inputBuffer.Length)
            {
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessBlock), workItem))
                {
                    throw new Exception(ResourceStrings.GetString(114847254));
                }

                currentIndex = -1;
            }
            else
            {
                currentIndex = index;
            }
        }
        while (count > 0);
    }

    public override void Flush()
    {
        if (pendingException != null)
        {
            hasFaulted = true;
            var ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (hasFaulted)
        {
            return;
        }

        FlushPending(false);
    }

    public override void Close()
    {
        CloseCore();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        CloseCore();
    }

    public override bool CanSeek => false;

    public override bool CanRead => false;

    public override bool CanWrite => outputStream.CanWrite;

    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get => outputStream.Position;
        set => throw new NotSupportedException();
    }

    public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

    public override void SetLength(long value) => throw new NotSupportedException();
}
