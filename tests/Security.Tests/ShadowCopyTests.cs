using System.Buffers.Binary;
using Xunit;

namespace Security.Tests;

/// <summary>
/// Shadow-copy readers over a synthetic volume: 16 KiB blocks, each starting with the 128-byte
/// block header (record type at 20, next block offset at 40).
/// </summary>
public class ShadowCopyTests
{
    private const int Block = 16384;

    private static Span<byte> At(byte[] volume, long offset) => volume.AsSpan((int)offset);

    private static void Header(byte[] volume, long offset, int recordType, long next)
    {
        BinaryPrimitives.WriteInt32LittleEndian(At(volume, offset + 20), recordType);
        BinaryPrimitives.WriteInt64LittleEndian(At(volume, offset + 40), next);
    }

    private static void Longs(byte[] volume, long offset, params long[] values)
    {
        for (var i = 0; i < values.Length; i++)
            BinaryPrimitives.WriteInt64LittleEndian(At(volume, offset + i * 8), values[i]);
    }

    /// <summary>
    /// A volume with a catalog listing one store: block list at 2, range lists at 3 and 4, a block
    /// of another type at 5 linked from 4, current bitmap at 6 linked to a block past the end.
    /// </summary>
    private static byte[] Volume()
    {
        var volume = new byte[8 * Block];
        Header(volume, 0x1E00, 1, 0);
        Longs(volume, 0x1E00 + 48, Block);
        Header(volume, Block, 2, 0);
        Longs(volume, Block + 128, 2, 8 * Block, 0, 0, 0, 0, 1234);
        Longs(volume, Block + 256, 3, 2 * Block, 0, 0, 7 * Block, 3 * Block, 6 * Block);
        Header(volume, 2 * Block, 3, 0);
        // One descriptor: original block 1 saved at block 7.
        Longs(volume, 2 * Block + 128, Block, 0, 7 * Block, 0);
        Header(volume, 3 * Block, 5, 4 * Block);
        Longs(volume, 3 * Block + 128, 7 * Block, Block, Block);
        Header(volume, 4 * Block, 5, 5 * Block);
        Header(volume, 5 * Block, 6, 0);
        Header(volume, 6 * Block, 6, 9 * Block);
        volume[6 * Block + 128] = 0b1000_0001;
        At(volume, 7 * Block).Slice(0, Block).Fill(0x77);
        return volume;
    }

    [Fact]
    public void Catalog_ListsTheStoreWithItsChainOffsets()
    {
        var entry = Assert.Single(SharedResources.EnumerateFileEntries(new MemoryStream(Volume())));

        Assert.Equal((7L * Block, 8L * Block), entry.Extent);
        Assert.Equal(new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(1234), entry.Info.CreationTime);
        Assert.Equal(2L * Block, entry.Store.StoreBlockListOffset);
        Assert.Equal(3L * Block, entry.Store.StoreBlockRangeListOffset);
        Assert.Equal(6L * Block, entry.Store.StoreCurrentBitmapOffset);
    }

    [Fact]
    public void Catalog_NoVolumeHeaderYieldsNothing()
    {
        Assert.Empty(SharedResources.EnumerateFileEntries(new MemoryStream(new byte[4 * Block])));
    }

    [Fact]
    public void RangeLists_ABlockOfAnotherTypeEndsTheChain()
    {
        var stream = new MemoryStream(Volume());
        var store = Assert.Single(SharedResources.EnumerateFileEntries(stream)).Store;

        var ranges = SharedResources.EnumerateBlockRangeLists(store, stream).Select(list => list.EnumerateHeaders().ToArray()).ToArray();

        Assert.Equal(2, ranges.Length);
        Assert.Equal(new LongTriple(7 * Block, Block, Block), Assert.Single(ranges[0]));
        Assert.Empty(ranges[1]);
    }

    [Fact]
    public void Bitmaps_AShortReadEndsTheChain()
    {
        var stream = new MemoryStream(Volume());
        var store = Assert.Single(SharedResources.EnumerateFileEntries(stream)).Store;

        var bitmap = Assert.Single(SharedResources.EnumerateCurrentBitmaps(store, stream).Select(block => block.ToArray()));

        Assert.Equal(Block - 128, bitmap.Length);
        Assert.Equal(0b1000_0001, bitmap[0]);
    }

    [Fact]
    public void MergeOverlays_OrsTheBitmapsOfOneBlock()
    {
        var merged = SharedResources.MergeOverlays(
        [
            new DiskExtent2(Block, 1, 7 * Block, ExtentKind.Overlay, 0x0F),
            new DiskExtent2(Block, 1, 7 * Block, ExtentKind.Overlay, 0xF0),
            new DiskExtent2(2 * Block, 0, 6 * Block),
        ]).ToArray();

        Assert.Equal(2, merged.Length);
        Assert.Equal(0xFFu, merged[0].GetBitmap());
        Assert.Equal(2L * Block, merged[1].GetOriginalOffset());
    }

    [Fact]
    public void SnapshotRows_ListTheVolumesStoresAndReadEachSnapshot()
    {
        var volume = Volume();
        // A store without a header block, whose id is then unknown.
        Longs(volume, Block + 256 + 32, 0);
        var stream = new MemoryStream(volume);

        var layer = Assert.Single(ClusterBitmap.Open(stream, SharedResources.EnumerateFileEntries(stream).ToArray()));
        var row = layer.ToMountItem(@"\\?\Volume{1}\", () => new MemoryStream(volume));

        Assert.Equal(@"\\?\Volume{1}\", row.OriginalVolumeName);
        Assert.Equal(new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(1234), row.CreationTimestamp);
        var data = new byte[3 * Block];
        row.OpenAsStream().ReadExactly(data);
        Assert.All(data.AsSpan(0, Block).ToArray(), b => Assert.Equal(0, b));
        Assert.All(data.AsSpan(Block, Block).ToArray(), b => Assert.Equal(0x77, b));
        Assert.Equal(volume.AsSpan(2 * Block, Block).ToArray(), data.AsSpan(2 * Block).ToArray());
        Assert.Equal(8L * Block, row.OpenAsStream().Length);
    }
}
