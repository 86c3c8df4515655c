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

    /// <summary>
    /// Index of the last occurrence of each byte value in the pattern, before its last byte; -1 where none.
    /// </summary>
    private void ComputeBadCharacterShift()
    {
        Array.Fill(badCharacterShift, -1);
        for (var i = 0; i < pattern.Length - 1; i++)
        {
            badCharacterShift[pattern.Span[i]] = i;
        }
    }

    /// <summary>
    /// Shift of the pattern when it mismatches at each index after the bytes past it matched.
    /// </summary>
    private void ComputeGoodSuffixShift()
    {
        var span = pattern.Span;
        var length = span.Length;
        suffixes[length - 1] = length;
        var start = 0;
        var end = length - 1;
        for (var i = length - 2; i >= 0; i--)
        {
            if (i > end && suffixes[i + length - 1 - start] < i - end)
            {
                suffixes[i] = suffixes[i + length - 1 - start];
                continue;
            }
            end = Math.Min(end, i);
            start = i;
            while (end >= 0 && span[end] == span[end + length - 1 - start])
            {
                end--;
            }
            suffixes[i] = start - end;
        }

        Array.Fill(goodSuffixShift, length);
        for (int i = length - 1, j = 0; i >= 0; i--)
        {
            if (suffixes[i] == i + 1)
            {
                for (; j < length - 1 - i; j++)
                {
                    if (goodSuffixShift[j] == length)
                    {
                        goodSuffixShift[j] = length - 1 - i;
                    }
                }
            }
        }
        for (var i = 0; i <= length - 2; i++)
        {
            goodSuffixShift[length - 1 - suffixes[i]] = length - 1 - i;
        }
    }
}
