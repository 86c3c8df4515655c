using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using DiscUtils.Partitions;
using LorreVan.Utils.Mounter;
using Ralverio.ImageMounter.Devio;
using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.IO.Native;
using Xunit;

namespace Security.Tests;

public class DevioTests
{
    /// <summary>
    /// A minimal devio proxy server over one image in memory, for one connection. A read at
    /// <paramref name="failAt"/> is answered with error 5.
    /// </summary>
    private static (int Port, Task Served) Serve(byte[] image, IMDPROXY_FLAGS flags, long alignment = 512, long failAt = -1)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();

        var served = Task.Run(async () =>
        {
            using var client = await listener.AcceptTcpClientAsync();
            listener.Stop();
            var stream = client.GetStream();
            var field = new byte[8];

            long Next()
            {
                stream.ReadExactly(field);
                return BinaryPrimitives.ReadInt64LittleEndian(field);
            }

            void Send(params long[] values)
            {
                foreach (var value in values)
                {
                    BinaryPrimitives.WriteInt64LittleEndian(field, value);
                    stream.Write(field);
                }
            }

            while (true)
            {
                switch ((IMDPROXY_REQ)Next())
                {
                    case IMDPROXY_REQ.IMDPROXY_REQ_INFO:
                        Send(image.Length, alignment, (long)flags);
                        break;
                    case IMDPROXY_REQ.IMDPROXY_REQ_READ:
                        var offset = Next();
                        var length = (int)Next();
                        if (offset == failAt)
                        {
                            Send(5, 0);
                            break;
                        }

                        Send(0, length);
                        stream.Write(image, (int)offset, length);
                        break;
                    case IMDPROXY_REQ.IMDPROXY_REQ_WRITE:
                        offset = Next();
                        length = (int)Next();
                        stream.ReadExactly(image, (int)offset, length);
                        Send(0, length);
                        break;
                    case IMDPROXY_REQ.IMDPROXY_REQ_CLOSE:
                        return;
                }
            }
        });

        return (((IPEndPoint)listener.LocalEndpoint).Port, served);
    }

    [Fact]
    public async Task DevioTcpStream_ReadsAndWritesAServedImage()
    {
        var image = Enumerable.Range(0, 4096).Select(i => (byte)i).ToArray();
        var (port, served) = Serve(image, IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN, 4096);

        using (var stream = await DevioTcpStream.ConnectAsync("127.0.0.1", port, false, CancellationToken.None))
        {
            Assert.Equal(4096, stream.Length);
            Assert.Equal(4096, stream.RequiredAlignment);
            Assert.True(stream.ProxyFlags.HasFlag(IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN));
            Assert.True(stream.CanWrite);

            stream.Position = 100;
            stream.Write([9, 8, 7], 0, 3);

            // A read that passes the end is cut there.
            stream.Position = 4090;
            var buffer = new byte[16];
            Assert.Equal(6, stream.Read(buffer, 0, 16));
            Assert.Equal(image[4090..], buffer[..6]);
            Assert.Equal(0, stream.Read(buffer, 0, 16));
        }

        await served.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(new byte[] { 9, 8, 7 }, image[100..103]);
    }

    [Fact]
    public async Task DevioTcpStream_ServerErrorsAndReadOnlyFlagStopRequests()
    {
        var (port, served) = Serve(new byte[1024], IMDPROXY_FLAGS.IMDPROXY_FLAG_RO, failAt: 512);

        using (var stream = await DevioTcpStream.ConnectAsync("127.0.0.1", port, false, CancellationToken.None))
        {
            Assert.False(stream.CanWrite);
            Assert.Throws<NotSupportedException>(() => stream.Write(new byte[512], 0, 512));

            stream.Position = 512;
            var error = Assert.Throws<IOException>(() => stream.Read(new byte[512], 0, 512));
            Assert.Equal(5, error.HResult);

            // The connection stays usable after a refused request.
            stream.Position = 0;
            Assert.Equal(512, stream.Read(new byte[512], 0, 512));
        }

        await served.WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void GetDiscUtilsVirtualDisk_OpensAnUnknownFormatAsRaw()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".img");
        File.WriteAllBytes(path, new byte[1024 * 1024]);
        try
        {
            using var disk = DevioServiceFactory.GetDiscUtilsVirtualDisk(path, FileAccess.Read);
            Assert.Equal(1024 * 1024, disk.Capacity);
            Assert.False(disk.Content.CanWrite);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void RemoteMountBroadcastMessage_RoundTripsThroughItsBytes()
    {
        var message = new RemoteMountBroadcastMessage(5L << 30, "  Disk on host  ", IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN);
        var datagram = message.AsBytes().ToArray();

        var received = MemoryMarshal.Read<RemoteMountBroadcastMessage>(datagram);
        Assert.True(received.SignatureOk);
        Assert.Equal("Disk on host", received.Model);
        Assert.Equal(5L << 30, received.DiskSize);
        Assert.Equal(IMDPROXY_FLAGS.IMDPROXY_FLAG_KEEP_OPEN, received.Flags);
        Assert.True(received == message);

        Assert.False(default(RemoteMountBroadcastMessage).SignatureOk);

        // A description past 96 UTF-8 bytes still gives a valid message.
        Assert.True(new RemoteMountBroadcastMessage(1, new string('x', 97), IMDPROXY_FLAGS.None).SignatureOk);
    }

    [Fact]
    public async Task BlankDisk_GetsOnePartitionTableOfTheChosenStyle()
    {
        foreach (var (style, tableType) in new[] { (PARTITION_STYLE.MBR, typeof(BiosPartitionTable)), (PARTITION_STYLE.GPT, typeof(GuidPartitionTable)) })
        {
            using var disk = DiscUtils.Raw.Disk.Initialize(new MemoryStream(), DiscUtils.Streams.Ownership.Dispose, 8L << 20);

            await DiscUtilsInteraction.InitializeVirtualDiskAsync(disk, disk.Geometry, style, InitializeFileSystem.None, null, CancellationToken.None);

            Assert.IsType(tableType, disk.Partitions);
            Assert.Single(disk.Partitions.Partitions);
        }
    }
}
