using Xunit;

namespace Security.Tests;

public class BitLockerTests
{
    private static MemoryStream BootSector(string oemId, byte signature)
    {
        var sector = new byte[512];
        System.Text.Encoding.ASCII.GetBytes(oemId).CopyTo(sector, 3);
        sector[510] = 0x55;
        sector[511] = signature;
        var stream = new MemoryStream(sector);
        stream.Position = 100;
        return stream;
    }

    [Fact]
    public void IsBitLockerVolume_NeedsTheOemIdAndTheBootSignature()
    {
        var volume = BootSector("-FVE-FS-", 0xAA);

        Assert.True(BitLockerVolume.IsBitLockerVolume(volume));
        Assert.Equal(0, volume.Position);
        Assert.False(BitLockerVolume.IsBitLockerVolume(BootSector("NTFS    ", 0xAA)));
        Assert.False(BitLockerVolume.IsBitLockerVolume(BootSector("-FVE-FS-", 0x00)));
    }

    [Fact]
    public void IsBitLockerVolume_AShortStreamThrows()
    {
        Assert.Throws<EndOfStreamException>(() => BitLockerVolume.IsBitLockerVolume(new MemoryStream(new byte[100])));
    }
}
