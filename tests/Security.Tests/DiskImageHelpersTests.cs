using System.Security.Cryptography;
using Ralverio.ImageMounter.IO.Streams;
using Xunit;

namespace Security.Tests;

public sealed class DiskImageHelpersTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task CopyWithHashesSkipsZeroBlocksAndKeepsContent()
    {
        // Data, zeros, data, zeros: the zero blocks are seeked over, the trailing one by the
        // final length.
        var data = new byte[4 * 4096];
        Random.Shared.NextBytes(data.AsSpan(0, 4096));
        Random.Shared.NextBytes(data.AsSpan(8192, 4096));
        using var source = new MemoryStream(data);
        using var target = new MemoryStream();
        var hashes = new Dictionary<string, byte[]> { ["SHA256"] = null };
        var progress = new CompletionPosition(data.Length);
        var stats = new DiskImageHelpers.TransferStatistics();

        await DiskImageHelpers.CopyAndHashAsync(source, target, null, null, data.Length, 4096, true, true, hashes, progress, stats, CancellationToken.None);

        Assert.Equal(data, target.ToArray());
        Assert.Equal(SHA256.HashData(data), hashes["SHA256"]);
        Assert.Equal(8192L, stats.BytesWritten);
        Assert.Equal(8192L, stats.BytesSkipped);
        Assert.Equal(50d, stats.GetSkippedPercent());
        Assert.Equal(data.Length, progress.LengthComplete);
    }

    [Fact]
    public async Task CopyWithUnknownHashNameFailsBeforeWriting()
    {
        using var source = new MemoryStream(new byte[4096]);
        using var target = new MemoryStream();
        var hashes = new Dictionary<string, byte[]> { ["no-such-hash"] = null };

        await Assert.ThrowsAsync<NotSupportedException>(() => DiskImageHelpers.CopyAndHashAsync(source, target, null, null, 4096, 4096, false, false, hashes, null, new DiskImageHelpers.TransferStatistics(), CancellationToken.None));

        Assert.Equal(0L, target.Length);
    }

    [Fact]
    public void RangeCountsAsCoveredOnlyInsideAnExtentOverFreeClusters()
    {
        // Clusters of 4096 bytes from offset 1 MiB; cluster 2 is in use.
        var extents = new[] { new DiskImageHelpers.ImageExtent(1 << 20, 8 * 4096, 4096, new byte[] { 0b0000_0100 }) };

        Assert.True(DiskImageHelpers.IsRangeInExtents(extents, (1 << 20) + 4096, 4096));
        Assert.False(DiskImageHelpers.IsRangeInExtents(extents, (1 << 20) + 4096, 8192));
        Assert.False(DiskImageHelpers.IsRangeInExtents(extents, 0, 4096));
        Assert.False(DiskImageHelpers.IsRangeInExtents(extents, (1 << 20) + 7 * 4096, 8192));
    }
}
