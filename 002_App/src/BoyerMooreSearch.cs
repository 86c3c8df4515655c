using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class BoyerMooreSearch : IEnumerable<int>
{
    private ReadOnlyMemory<byte> pattern;
    private ReadOnlyMemory<byte> text;
    private readonly int[] badCharacterShift;
    private readonly int[] goodSuffixShift;
    private readonly int[] suffixes;

    public BoyerMooreSearch(ReadOnlyMemory<byte> pattern, ReadOnlyMemory<byte> text)
    {
        this.pattern = pattern;
        this.text = text;
        badCharacterShift = new int[256];
        goodSuffixShift = new int[this.pattern.Length];
        suffixes = new int[this.pattern.Length];
    }

    public IEnumerator<int> GetEnumerator()
    {
        ComputeBadCharacterShift();
        ComputeGoodSuffixShift();

        var textIndex = pattern.Length - 1;
        var patternIndex = textIndex;

        while (textIndex < text.Length)
        {
            if (pattern.Span[patternIndex] == text.Span[textIndex])
            {
                if (patternIndex != 0)
                {
                    patternIndex--;
                    textIndex--;
                    continue;
                }

                yield return textIndex;
            }

            textIndex += pattern.Length - patternIndex - 1
                + Math.Max(patternIndex - badCharacterShift[text.Span[textIndex]], goodSuffixShift[patternIndex]);
            patternIndex = pattern.Length - 1;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
