// Stand-in for members that the program calls on DiscUtils types and that DiscUtils 0.16.13 does
// not make public.
using System.Reflection;
using DiscUtils.Streams;

namespace DiscUtils;

public static class DiscUtilsExtensions
{
    /// <summary>
    /// True when the master boot record ends with the 55 AA signature and its boot code area is
    /// not all zeros.
    /// </summary>
    public static bool HasValidBootCode(this VirtualDisk disk)
    {
        var mbr = disk.GetMasterBootRecord();

        return mbr.Length >= 512 && mbr[510] == 0x55 && mbr[511] == 0xAA
            && mbr.AsSpan(0, 440).ContainsAnyExcept((byte)0);
    }

    private static readonly PropertyInfo wrappedStreamProperty =
        typeof(WrappingMappedStream<SparseStream>).GetProperty("WrappedStream", BindingFlags.Instance | BindingFlags.NonPublic);

    extension(AligningStream stream)
    {
        /// <summary>The stream that the aligning stream reads and writes through.</summary>
        public SparseStream WrappedStream => (SparseStream)wrappedStreamProperty.GetValue(stream);
    }
}
