// Stand-in for the obfuscator's runtime: its hidden method bodies live, encrypted, in a resource
// that the code does not hold, and no decoder for them is written. A handle runs nothing,
// so the callers' fields keep the values they had; no hidden code runs and no text is decoded.
using System.IO;

internal sealed class SharedHandle
{
    private readonly DescriptorTable table;

    public SharedHandle(DescriptorTable table)
    {
        this.table = table;
    }

    public void Execute(Stream stream, string key, object[] arguments)
    {
    }

    public void Invoke(Stream stream, string key, object[] arguments)
    {
    }
}

internal static partial class SingletonProvider
{
    /// <summary>
    /// The hidden code's resource is not in the build; the stand-in's stream is empty.
    /// </summary>
    public static Stream GetResourceStream()
        => cachedStream ??= Stream.Null;

    private static void pjv(SharedHandle handle)
    {
    }
}

// The obfuscator's cached-text pieces that CachedText holds.
internal sealed class NodeBuilder
{
    public string Options;
}

internal static class PathResolver
{
    public static string Resolve(string path) => path;
}

internal sealed class DeferredLoader
{
}
