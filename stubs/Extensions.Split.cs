// Stand-in for the maker's string splitting extensions:
// only the members the program calls, written from its callers.
namespace LTRData.Extensions.Split;

public static class StringSplitExtensions
{
    /// <summary>The parts of the text between <paramref name="delimiter"/> chars, last part first.</summary>
    public static IEnumerable<ReadOnlyMemory<char>> TokenEnumReverse(this ReadOnlyMemory<char> text, char delimiter)
    {
        while (true)
        {
            var i = text.Span.LastIndexOf(delimiter);

            if (i < 0)
            {
                yield return text;
                yield break;
            }

            yield return text[(i + 1)..];

            text = text[..i];
        }
    }
}
