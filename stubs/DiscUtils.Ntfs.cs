// Plain stand-in for the NTFS part of DiscUtils (namespace DiscUtils.Ntfs), which no served
// package holds: the types the program names, with no file-system implementation. No instance
// of NtfsFileSystem is ever made, so type tests on it are false.
namespace DiscUtils.Ntfs;

public abstract partial class NtfsFileSystem : DiscFileSystem
{
}

/// <summary>NTFS attribute types; the program only declares a field of it.</summary>
public enum AttributeType
{
}

public abstract partial class NtfsFileSystem
{
    /// <summary>Formatting needs the NTFS implementation, which is not here: always fails.</summary>
    public static NtfsFileSystem Format(Stream stream, string label, Geometry diskGeometry, long firstSector, long sectorCount) =>
        throw new NotSupportedException("NTFS formatting needs the DiscUtils NTFS implementation, which no served package holds.");
}
