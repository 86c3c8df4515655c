using System.Collections.Generic;
using System.Text.Json;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;

internal sealed class MountOptions
{
    public MountOptions(DevioServiceFactory.ProviderType providerType,
                        DeviceFlags flags,
                        string imagefile,
                        string writeOverlayImagefile,
                        uint sectorSize,
                        DevioServiceFactory.VirtualDiskAccess diskAccess,
                        bool recognizedPartitionTable,
                        bool fakeMBR)
    {
        ProviderType = providerType;
        Flags = flags;
        Imagefile = imagefile;
        WriteOverlayImagefile = writeOverlayImagefile;
        SectorSize = sectorSize;
        DiskAccess = diskAccess;
        RecognizedPartitionTable = recognizedPartitionTable;
        FakeMBR = fakeMBR;
    }

    public DevioServiceFactory.ProviderType ProviderType { get; set; }

    public DeviceFlags Flags { get; set; }

    public string Imagefile { get; set; }

    /// <summary>
    /// The constructor never sets this, so it stays null until assigned afterwards.
    /// </summary>
    public long? DiskSize { get; set; }

    public string WriteOverlayImagefile { get; set; }

    public uint SectorSize { get; set; }

    public DevioServiceFactory.VirtualDiskAccess DiskAccess { get; set; }

    public bool RecognizedPartitionTable { get; set; }

    public bool FakeMBR { get; set; }

    /// <summary>
    /// Uses default serializer options, so every public property is written and enums such as
    /// ProviderType and DiskAccess appear as numeric values, not names.
    /// </summary>
    public override string ToString() => JsonSerializer.Serialize(this);

    /// <summary>
    /// The saved options of the images that are mounted at start, as read at start.
    /// </summary>
    internal static List<MountOptions> GetSaved() => RegistryValueLoader.Values ?? [];

    /// <summary>
    /// Reads the saved options again.
    /// </summary>
    internal static void Reload() => RegistryValueLoader.LoadAsync().GetAwaiter().GetResult();

    /// <summary>
    /// Deletes a file that was made for one mount alone, such as its write overlay.
    /// </summary>
    public static void RemoveUserData(string path) => System.IO.File.Delete(path);
}
