// Stand-in for the maker's older IO helpers: only the member the program
// calls, written from its caller.
namespace LTR.IO;

public static class SizeExtensions
{
    /// <summary>A byte count as text, e.g. "1.5 GB".</summary>
    public static string SizeFormat(this ulong size) => LTRData.Extensions.Formatting.SizeFormatting.FormatBytes(size);
}
