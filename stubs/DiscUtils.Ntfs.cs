// Plain stand-in for the NTFS part of DiscUtils (namespace DiscUtils.Ntfs), which no served
// package holds: the types the program names, with no file-system implementation. No instance
// of NtfsFileSystem is ever made, so type tests on it are false.
namespace DiscUtils.Ntfs;

public abstract class NtfsFileSystem : DiscFileSystem
{
}

/// <summary>NTFS attribute types; the program only declares a field of it.</summary>
public enum AttributeType
{
}
