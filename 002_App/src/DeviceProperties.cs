/// <summary>
/// What the adapter reports about one of its disks.
/// </summary>
public class DeviceProperties
{
    public uint DeviceNumber { get; set; }

    public string WriteOverlayImageFile { get; set; }
}
