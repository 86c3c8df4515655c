using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Ralverio.ImageMounter.Devio.Client;

/// <summary>
/// An image served by a devio proxy server over TCP, read and written as a stream. Requests and
/// answers are 64-bit little-endian fields: an information request answers the image size, the
/// alignment that requests must keep and the server's flags; a read request (offset, length) is
/// answered with an error code, the length read and the data; a write request (offset, length,
/// data) with an error code and the length written.
/// </summary>
public class DevioTcpStream : Stream
{
    private readonly TcpClient client;

    private readonly NetworkStream network;

    private readonly bool readOnly;

    private readonly long length;

    private long position;

    private DevioTcpStream(TcpClient client, bool readOnly)
    {
        this.client = client;
        this.readOnly = readOnly;
        network = client.GetStream();

        Span<byte> info = stackalloc byte[24];
        SendRequest(IMDPROXY_REQ.IMDPROXY_REQ_INFO);
        network.ReadExactly(info);
        length = BinaryPrimitives.ReadInt64LittleEndian(info);
        RequiredAlignment = BinaryPrimitives.ReadInt64LittleEndian(info[8..]);
        ProxyFlags = (IMDPROXY_FLAGS)BinaryPrimitives.ReadUInt64LittleEndian(info[16..]);
    }

    /// <summary>
    /// Connects to the server and asks it for the image's size and flags. With
    /// <paramref name="readOnly"/> set, the stream refuses writes even where the server takes them.
    /// </summary>
    public static async Task<DevioTcpStream> ConnectAsync(string host, int port, bool readOnly, CancellationToken cancellationToken)
    {
        var client = new TcpClient();

        try
        {
            await client.ConnectAsync(host, port, cancellationToken).ConfigureAwait(false);
            client.NoDelay = true;

            using (cancellationToken.Register(client.Dispose))
            {
                return await Task.Run(() => new DevioTcpStream(client, readOnly), cancellationToken).ConfigureAwait(false);
            }
        }
        catch
        {
            client.Dispose();
            cancellationToken.ThrowIfCancellationRequested();
            throw;
        }
    }

    public IMDPROXY_FLAGS ProxyFlags { get; }

    public long RequiredAlignment { get; }

    public override bool CanRead => true;

    public override bool CanSeek => true;

    public override bool CanWrite => !readOnly && !ProxyFlags.HasFlag(IMDPROXY_FLAGS.IMDPROXY_FLAG_RO);

    public override long Length => length;

    public override long Position
    {
        get => position;
        set
        {
            ArgumentOutOfRangeException.ThrowIfNegative(value);
            position = value;
        }
    }

    private void SendRequest(IMDPROXY_REQ request, long offset = 0, long count = 0)
    {
        Span<byte> header = stackalloc byte[24];
        BinaryPrimitives.WriteUInt64LittleEndian(header, (ulong)request);
        BinaryPrimitives.WriteInt64LittleEndian(header[8..], offset);
        BinaryPrimitives.WriteInt64LittleEndian(header[16..], count);
        network.Write(request == IMDPROXY_REQ.IMDPROXY_REQ_INFO || request == IMDPROXY_REQ.IMDPROXY_REQ_CLOSE ? header[..8] : header);
    }

    /// <summary>
    /// Reads the answer to a read or write request and returns the length that it reports.
    /// </summary>
    private long ReceiveResponse(string operation)
    {
        Span<byte> response = stackalloc byte[16];
        network.ReadExactly(response);
        var errorCode = BinaryPrimitives.ReadUInt64LittleEndian(response);

        if (errorCode != 0)
        {
            throw new IOException($"Devio server {operation} error {errorCode} at position {position}", (int)errorCode);
        }

        return BinaryPrimitives.ReadInt64LittleEndian(response[8..]);
    }

    public override int Read(byte[] buffer, int offset, int count) => Read(buffer.AsSpan(offset, count));

    /// <summary>
    /// Reads end at the image's end.
    /// </summary>
    public override int Read(Span<byte> buffer)
    {
        if (position >= length || buffer.IsEmpty)
        {
            return 0;
        }

        if (buffer.Length > length - position)
        {
            buffer = buffer[..(int)(length - position)];
        }

        lock (network)
        {
            SendRequest(IMDPROXY_REQ.IMDPROXY_REQ_READ, position, buffer.Length);
            var read = (int)ReceiveResponse("read");

            if (read > buffer.Length)
            {
                throw new IOException($"Devio server answered {read} bytes for a read of {buffer.Length}");
            }

            network.ReadExactly(buffer[..read]);
            position += read;
            return read;
        }
    }

    public override void Write(byte[] buffer, int offset, int count) => Write(buffer.AsSpan(offset, count));

    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (!CanWrite)
        {
            throw new NotSupportedException("Devio server image is read-only");
        }

        if (buffer.IsEmpty)
        {
            return;
        }

        lock (network)
        {
            SendRequest(IMDPROXY_REQ.IMDPROXY_REQ_WRITE, position, buffer.Length);
            network.Write(buffer);
            var written = ReceiveResponse("write");

            if (written != buffer.Length)
            {
                throw new IOException($"Devio server wrote {written} of {buffer.Length} bytes at position {position}");
            }

            position += written;
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        Position = origin switch
        {
            SeekOrigin.Begin => offset,
            SeekOrigin.Current => position + offset,
            SeekOrigin.End => length + offset,
            _ => throw new ArgumentOutOfRangeException(nameof(origin))
        };

        return position;
    }

    public override void SetLength(long value) => throw new NotSupportedException();

    public override void Flush()
    {
    }

    /// <summary>
    /// Tells the server that this client is done before the connection closes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                lock (network)
                {
                    SendRequest(IMDPROXY_REQ.IMDPROXY_REQ_CLOSE);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            client.Dispose();
        }

        base.Dispose(disposing);
    }
}
