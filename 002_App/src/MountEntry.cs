/// <summary>
/// One mount point of a mounted disk, shown as a link in the main window's list.
/// </summary>
public sealed class MountEntry
{
    public string MountPoint { get; set; }
}
