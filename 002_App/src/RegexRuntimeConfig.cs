using System;
using System.Buffers;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

[GeneratedCode("System.Text.RegularExpressions.Generator", "9.0.12.47515")]
internal static class RegexRuntimeConfig
{
    internal static readonly TimeSpan MatchTimeout = AppContext.GetData(ResourceStrings.tds(115028165)) is TimeSpan timeout
            ? timeout
            : Regex.InfiniteMatchTimeout;
    internal static readonly bool HasTimeout = MatchTimeout != Regex.InfiniteMatchTimeout;

    internal static readonly SearchValues<char> SearchChars
               = SearchValues.Create("()[]");
}
