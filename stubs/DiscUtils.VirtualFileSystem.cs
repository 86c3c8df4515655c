// Plain stand-in for DiscUtils' in-memory file system (namespace DiscUtils.VirtualFileSystem),
// which no served package holds: the types and members the program calls, with no file-system
// implementation.
namespace DiscUtils.VirtualFileSystem;

public abstract class VirtualFileSystem : DiscFileSystem
{
    protected VirtualFileSystem(VirtualFileSystemOptions options)
        : base(options)
    {
    }

    public new VirtualFileSystemOptions Options => (VirtualFileSystemOptions)base.Options;

    /// <summary>Ends the adding of entries; the file system is read-only from then on.</summary>
    public abstract void Freeze();
}

public sealed class VirtualFileSystemOptions : DiscFileSystemOptions
{
    public bool CaseSensitive { get; set; }
}
