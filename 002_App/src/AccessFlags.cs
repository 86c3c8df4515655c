/// <summary>
/// Option flags of a mounted file-system volume.
/// </summary>
[System.Flags]
internal enum AccessFlags : uint
{
    None = 0,
}
