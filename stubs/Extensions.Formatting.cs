// Stand-in for the maker's formatting extensions:
// only the members the program calls, written from its callers.
using System.Globalization;

namespace LTRData.Extensions.Formatting;

public static class ExceptionExtensions
{
    /// <summary>The exception and its inner exceptions; an aggregate gives its inner exceptions instead.</summary>
    public static IEnumerable<Exception> Enumerate(this Exception ex)
    {
        while (ex != null)
        {
            if (ex is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions.SelectMany(Enumerate))
                {
                    yield return inner;
                }

                yield break;
            }

            yield return ex;

            ex = ex.InnerException;
        }
    }

    public static string JoinMessages(this Exception ex) => ex.JoinMessages(Environment.NewLine);

    public static string JoinMessages(this Exception ex, string separator)
        => string.Join(separator, ex.Enumerate().Select(e => e.Message));
}

public static class SizeFormatting
{
    private static readonly string[] Units = ["bytes", "KB", "MB", "GB", "TB", "PB", "EB"];

    /// <summary>A byte count in the largest unit of 1024 that keeps it at or above 1, e.g. "1.5 GB".</summary>
    public static string FormatBytes(long size) => size < 0 ? "-" + FormatBytes((ulong)-size) : FormatBytes((ulong)size);

    public static string FormatBytes(ulong size)
    {
        var value = (double)size;
        var unit = 0;

        while (value >= 1024 && unit < Units.Length - 1)
        {
            value /= 1024;
            unit++;
        }

        return unit == 0
            ? $"{size} {Units[0]}"
            : $"{value.ToString("0.#", CultureInfo.CurrentCulture)} {Units[unit]}";
    }
}

public static class TimeFormatter
{
    /// <summary>A duration as hours:minutes:seconds, with days in front when there are any.</summary>
    public static string Format(TimeSpan time)
        => time.Days > 0
        ? $"{time.Days}.{time.Hours:00}:{time.Minutes:00}:{time.Seconds:00}"
        : $"{time.Hours}:{time.Minutes:00}:{time.Seconds:00}";
}

public static class HexExtensions
{
    public static string ToHexString(this ReadOnlySpan<byte> bytes) => Convert.ToHexStringLower(bytes);
}
