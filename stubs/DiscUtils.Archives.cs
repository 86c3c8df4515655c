// Stand-in for a tar entry record (DiscUtils.Archives.TarFileData) that DiscUtils.Core 0.16.13
// keeps internal: only the members the program reads.
namespace DiscUtils.Archives;

public sealed class TarFileData
{
    public string Name { get; init; }

    public TarHeader Header { get; init; }
}

public sealed class TarHeader
{
    public UnixFilePermissions FileMode { get; init; }
}
