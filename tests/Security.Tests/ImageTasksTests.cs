using DiscUtils.Iso9660;
using DiscUtils.Partitions;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Xunit;

namespace Security.Tests;

public sealed class ImageTasksTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void RawImageWithPartitionTableReadsAsPartitionedWritableDisk()
    {
        var path = Path.Join(folder, "disk.img");
        using (var file = File.Create(path))
        using (var disk = DiscUtils.Raw.Disk.Initialize(file, DiscUtils.Streams.Ownership.None, 8 << 20))
        {
            BiosPartitionTable.Initialize(disk, WellKnownPartitionType.WindowsFat);
        }

        var info = DiskInfo.FromImage(path, DevioServiceFactory.ProviderType.None);

        Assert.Equal(8L << 20, info.DiskSize);
        Assert.Equal(512u, info.GetSectorSize());
        Assert.True(info.IsPhysicalDisk());
        Assert.True(info.IsWritable());
        Assert.False(info.IsOpticalImage());
        Assert.False(info.SupportsFileSystem());
    }

    [Fact]
    public void OpticalImageReadsAsOpticalWithFileSystem()
    {
        var path = Path.Join(folder, "cd.iso");
        var builder = new CDBuilder { VolumeIdentifier = "TEST" };
        builder.AddFile("README.TXT", "hello"u8.ToArray());
        builder.Build(path);

        var info = DiskInfo.FromImage(path, DevioServiceFactory.ProviderType.None);

        Assert.True(info.IsOpticalImage());
        Assert.True(info.SupportsFileSystem());
        Assert.False(info.IsPhysicalDisk());
    }

    [Fact]
    public void FileSystemMountOpensMultiPartImageAsOneDisk()
    {
        File.WriteAllBytes(Path.Join(folder, "disk.001"), Enumerable.Repeat((byte)1, 4096).ToArray());
        File.WriteAllBytes(Path.Join(folder, "disk.002"), Enumerable.Repeat((byte)2, 2048).ToArray());
        // The parts end at the first missing number.
        File.WriteAllBytes(Path.Join(folder, "disk.004"), new byte[512]);

        using var disk = DiskInfo.OpenVirtualDisk(Path.Join(folder, "disk.001"), DevioServiceFactory.ProviderType.MultiPartRaw, FileAccess.Read);
        var sector = new byte[1024];
        disk.Content.Position = 3584;
        disk.Content.ReadExactly(sector);

        Assert.Equal(6144L, disk.Capacity);
        Assert.Equal([1, 2], new[] { sector[0], sector[512] });
    }

    // A raw image and a multi-part raw image are mounted on the adapter, read back through the
    // disk and removed by device number, as the window's Remove job does.
    [Fact]
    public async Task ImageMountedOnAdapterIsListedReadAndRemoved()
    {
        var image = new byte[8192];
        new Random(1).NextBytes(image);
        File.WriteAllBytes(Path.Join(folder, "disk.img"), image);
        File.WriteAllBytes(Path.Join(folder, "disk.001"), image[..4096]);
        File.WriteAllBytes(Path.Join(folder, "disk.002"), image[4096..]);
        var adapter = DiskMountTasks.GetAdapter();

        foreach (var (providerType, name) in new[] { (DevioServiceFactory.ProviderType.None, "disk.img"), (DevioServiceFactory.ProviderType.MultiPartRaw, "disk.001") })
        {
            var service = await DiskImageTasks.CreateDiskCoreAsync(adapter, Path.Join(folder, name), DevioServiceFactory.VirtualDiskAccess.ReadOnly, providerType,
                false, Ralverio.ImageMounter.DeviceFlags.None, 512, null, false, false, true, false, null);
            var number = service.DiskDeviceNumber.Value;

            Assert.Contains(number, adapter.GetDeviceList());
            using (var disk = service.OpenDiskStream(FileAccess.Read))
            {
                var read = new byte[image.Length];
                disk.ReadExactly(read);
                Assert.Equal(image, read);
            }

            DiskMountTasks.RemoveDevice(number, false);

            Assert.DoesNotContain(number, adapter.GetDeviceList());
            Assert.True(service.IsDisposed);
        }
    }

    [Fact]
    public async Task MissingImageFailsAndLeavesNoDisk()
    {
        var adapter = DiskMountTasks.GetAdapter();
        var before = adapter.GetDeviceList();

        await Assert.ThrowsAsync<FileNotFoundException>(() => DiskImageTasks.CreateDiskCoreAsync(adapter, Path.Join(folder, "missing.img"),
            DevioServiceFactory.VirtualDiskAccess.ReadOnly, DevioServiceFactory.ProviderType.None, false, Ralverio.ImageMounter.DeviceFlags.None, 512, null, false, false, true, false, null));

        Assert.Equal(before, adapter.GetDeviceList());
    }

    // A disk whose service stops goes off the adapter.
    [Fact]
    public async Task StoppedServiceTakesItsDiskOffTheAdapter()
    {
        var path = Path.Join(folder, "disk.img");
        File.WriteAllBytes(path, new byte[4096]);
        var adapter = DiskMountTasks.GetAdapter();

        using var service = await DiskImageTasks.CreateDiskCoreAsync(adapter, path, DevioServiceFactory.VirtualDiskAccess.ReadOnly,
            DevioServiceFactory.ProviderType.None, false, Ralverio.ImageMounter.DeviceFlags.None, 512, null, false, false, true, false, null);
        service.RemoveDeviceSafe();

        Assert.DoesNotContain(service.DiskDeviceNumber.Value, adapter.GetDeviceList());
    }
}
