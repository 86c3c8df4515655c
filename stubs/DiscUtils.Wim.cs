// Plain stand-in for the WIM part of DiscUtils (namespace DiscUtils.Wim), which no served package
// holds: the types and members the program calls, with no WIM implementation. Opening a WIM file
// fails with NotSupportedException.
namespace DiscUtils.Wim;

public sealed class WimFile
{
    public WimFile(Stream stream)
    {
        stream.Dispose();
        throw new NotSupportedException("WIM files are not supported in this build.");
    }

    public int ImageCount => 0;

    public WimFileSystem GetImage(int index) => throw new ArgumentOutOfRangeException(nameof(index));
}

public abstract class WimFileSystem : ReadOnlyDiscFileSystem
{
}
