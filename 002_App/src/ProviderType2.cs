/// <summary>
/// State requested of a virtual machine; NTFS asks for it to be turned off, Running to be started.
/// </summary>
internal enum ProviderType2 : ushort
{
    Running = 2,
    NTFS = 3,
}
