using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class ParallelWriteStream : Stream
{
    private int bufferCount;
    private bool firstWriteDone;
    private int lastFilled;
    private int lastWritten;
    private int latestProcessed;
    private int currentIndex;
    private volatile Exception pendingException;
    private bool isClosed;
    private bool handlingException;
    private Queue<int> pendingQueue;
    private Queue<int> freeQueue;
    private List<PayloadWriter> workItems;
    private AutoResetEvent newlyProcessed;
    private long totalBytesProcessed;
    private long totalBytesWritten;
    private bool leaveOpen;
    private uint crc;
    private Stream outputStream;
    private BinaryBuffer binaryBuffer;
    private int compressionLevel;
    private object latestLock = new object();
    private object outputLock = new object();
    private object eventLock = new object();
    private BufferMode bufferMode = BufferMode.Full;

    public ParallelWriteStream(Stream stream, int level, bool leaveOpen)
    {
        if (level < DeflateConstants.MinLevel || level > DeflateConstants.MaxLevel)
        {
            throw new ArgumentException(string.Format(ResourceStrings.GetString(114847552), level, DeflateConstants.MinLevel, DeflateConstants.MaxLevel), ResourceStrings.GetString(114847709));
        }

        outputStream = stream;

        if (!outputStream.CanWrite)
        {
            throw new ArgumentException(ResourceStrings.GetString(114847644), ResourceStrings.GetString(114847272));
        }

        binaryBuffer = new BinaryBuffer(outputStream);
        compressionLevel = level;
        this.leaveOpen = leaveOpen;
        crc = 0u;
        ConfigureBuffers(16);
        InitializeState();
    }

    private static readonly int BufferPairsPerCore = 4;

    public override void Close()
    {
        if (pendingException != null)
        {
            isClosed = true;
            var ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (isClosed)
        {
            return;
        }

        if (outputStream == null)
        {
            return;
        }

        var stream = outputStream;

        try
        {
            FlushPending(true);
        }
        finally
        {
            outputStream = null;
            binaryBuffer = null;
        }

        if (!leaveOpen)
        {
            stream.Close();
        }
    }

    public override void Flush()
    {
        if (outputStream != null)
        {
            FlushPending(false);
            binaryBuffer.FlushBuffer();
            outputStream.Flush();
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        int remaining, index, written;
        bool mustWait = false;

        if (outputStream == null)
        {
            throw new IOException(ResourceStrings.GetString(114846116));
        }

        if (pendingException != null)
        {
            isClosed = true;
            var ex = pendingException;
            pendingException = null;
            throw ex;
        }

        if (offset < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114845965), offset));
        }

        if (count < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114846060), count));
        }

        if (offset + count > buffer.Length)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(114846026), offset, count, buffer.Length));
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

        int totalWritten = 0;
        remaining = count;

        do
        {
            EmitPendingBuffers(false, mustWait);
            mustWait = false;
            index = -1;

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
            workItem.position = lastFilled;
            written = workItem.GetBuffer().Append(buffer, offset, remaining);

            if (written != remaining)
            {
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessBlock), workItem))
                {
                    throw new Exception(ResourceStrings.GetString(114847254));
                }

                currentIndex = -1;
                offset += written;
            }
            else
            {
                currentIndex = index;
            }

            remaining -= written;
            totalWritten += written;
        }
        while (remaining > 0);

        totalBytesProcessed += totalWritten;
    }

    public override bool CanRead => false;

    public override bool CanSeek => false;

    public override bool CanWrite
    {
        get
        {
            if (outputStream == null)
            {
                throw new ObjectDisposedException(ResourceStrings.GetString(114846097));
            }

            return outputStream.CanWrite;
        }
    }

    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get => totalBytesProcessed;
        set => throw new NotSupportedException();
    }

    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

    public override void SetLength(long value) => throw new NotSupportedException();

    public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
}
