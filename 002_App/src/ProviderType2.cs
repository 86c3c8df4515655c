/// <summary>
/// State requested of a virtual machine; NTFS asks for it to be turned off.
/// </summary>
internal enum ProviderType2 : ushort
{
    NTFS = 3,
}
