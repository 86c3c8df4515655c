using Ralverio.ImageMounter.IO.Net;
using Ralverio.ImageMounter.IO.Streams;
using Xunit;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace Security.Tests;

public class StreamsLibTests
{
    private static byte[] Pattern(int length) => Enumerable.Range(0, length).Select(i => (byte)(i * 7 + 1)).ToArray();

    [Fact]
    public void SubStream_ReadsItsWindowAndStopsAtItsEnd()
    {
        var data = Pattern(100);
        var inner = new MemoryStream(data.ToArray());
        var sub = new SubStream(inner, 10, 20);

        sub.Position = 15;
        var buffer = new byte[10];
        Assert.Equal(5, sub.Read(buffer, 0, 10));
        Assert.Equal(data.AsSpan(25, 5).ToArray(), buffer[..5]);
        Assert.Equal(0, sub.Read(buffer, 0, 10));

        sub.Position = 18;
        Assert.Throws<IOException>(() => sub.Write(new byte[3], 0, 3));
        Assert.Equal(data, inner.ToArray());
    }

    [Fact]
    public void AligningStream_UnalignedRequestsTouchOnlyTheirBytes()
    {
        var data = Pattern(64);
        var inner = new MemoryStream(data.ToArray());
        var aligned = new AligningStream(inner, 16, false, false);

        aligned.Position = 13;
        var buffer = new byte[7];
        Assert.Equal(7, aligned.Read(buffer, 0, 7));
        Assert.Equal(data[13..20], buffer);

        aligned.Position = 14;
        aligned.Write([0xEE, 0xEE, 0xEE, 0xEE, 0xEE], 0, 5);
        data.AsSpan(14, 5).Fill(0xEE);
        Assert.Equal(data, inner.ToArray());
        Assert.Equal(19, aligned.Position);

        // A read near the end is cut at the end of the stream.
        aligned.Position = 60;
        Assert.Equal(4, aligned.Read(new byte[10], 0, 10));

        var readOnly = new AligningStream(new MemoryStream(new byte[32]), 16, true, false);
        Assert.False(readOnly.CanWrite);
        Assert.Throws<NotSupportedException>(() => readOnly.Write(new byte[16], 0, 16));
    }

    [Fact]
    public void GetSupportedVirtualDiskAccess_OffersWritesOnlyForWritableProviderAndFile()
    {
        var path = Path.GetTempFileName();
        try
        {
            Assert.Equal([VirtualDiskAccess.ReadOnly, VirtualDiskAccess.ReadWriteOriginal, VirtualDiskAccess.ReadOnlyFileSystem, VirtualDiskAccess.ReadWriteFileSystem],
                GetSupportedVirtualDiskAccess(ProviderType.None, path));
            Assert.Equal([VirtualDiskAccess.ReadOnly, VirtualDiskAccess.ReadOnlyFileSystem],
                GetSupportedVirtualDiskAccess(ProviderType.LibEwf, path));

            File.SetAttributes(path, FileAttributes.ReadOnly);
            Assert.DoesNotContain(VirtualDiskAccess.ReadWriteOriginal, GetSupportedVirtualDiskAccess(ProviderType.DiscUtils, path));
        }
        finally
        {
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }

    [Fact]
    public void IPSupport_AllNodesGroupCarriesTheScope()
    {
        var address = IPSupport.GetIPv6AllNodesLinkLocalMulticastAddress(3);
        Assert.Equal("ff02::1%3", address.ToString());
        Assert.All(IPSupport.EnumerateLocalIPv6Addresses(), a => Assert.True(a.IsIPv6LinkLocal));
    }
}
