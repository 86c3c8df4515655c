using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

internal sealed partial class BigIntegerValue
{
    private static readonly int[] zeroMagnitude;

    public static readonly BigIntegerValue Zero;

    public static readonly BigIntegerValue One;

    private static readonly byte[] byteTable;

    private int[] magnitude;

    private int sign;

    private int cachedBitLength = -1;

    private int cachedBitCount;

    public BigIntegerValue(int signum, int[] mag, bool checkMag)
    {
        if ((checkMag == true))
        {
            int start = 0;
            for (; ((start < mag.Length) 
                        && (mag[start] == 0)); start = (start + 1))
            {
            }
            if ((start == mag.Length))
            {
                sign = 0;
                magnitude = zeroMagnitude;
            }
            else
            {
                sign = signum;
                if ((start == 0))
                {
                    magnitude = mag;
                }
                else
                {
                    magnitude = new int[(mag.Length - start)];
                    global::System.Array.Copy(mag, start, magnitude, 0, magnitude.Length);
                }
            }
        }
        else
        {
            sign = signum;
            magnitude = mag;
        }
    }

    public BigIntegerValue(int signum, byte[] bytes, int offset, int length)
    {
        if ((signum == 0))
        {
            sign = 0;
            magnitude = zeroMagnitude;
        }
        else
        {
            magnitude = MakeMagnitude(bytes, offset, length);
            sign = ((magnitude.Length < 1) == true ? 0 : signum);
        }
    }

    public override bool Equals(object obj)
    {
        if ((obj == this))
        {
            return true;
        }
        BigIntegerValue other = obj as BigIntegerValue;
        if ((other == null))
        {
            return false;
        }
        return ((sign == other.sign) 
                    && (HasSameMagnitude(other) == true));
    }

    public override int GetHashCode()
    {
        int hash = magnitude.Length;
        if ((magnitude.Length != 0))
        {
            hash = (hash ^ magnitude[0]);
            if ((magnitude.Length > 1))
            {
                hash = (hash ^ magnitude[(magnitude.Length - 1)]);
            }
        }
        return hash;
    }
}

internal readonly struct PackedTriple
{
    private readonly int first;

    private readonly int second;

    private readonly int third;

    private static readonly int size;

    static unsafe PackedTriple()
    {
        int structSize = sizeof(PackedTriple);
        size = structSize;
    }
}

[GeneratedCode("System.Text.RegularExpressions.Generator", "9.0.12.47515")]
[SkipLocalsInit]
internal sealed partial class GeneratedScanRegex : Regex
{
    private GeneratedScanRegex()
    {
        pattern = ResourceStrings.GetString(115028107);
        roptions = RegexOptions.Compiled;
        ValidateMatchTimeout(RegexRuntimeConfig.MatchTimeout);
        internalMatchTimeout = RegexRuntimeConfig.MatchTimeout;
        factory = new ScanRunnerFactory();
        capsize = 2;
    }

    internal static readonly GeneratedScanRegex Instance = new GeneratedScanRegex();

    private sealed partial class ScanRunnerFactory : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance() => new ScanRunner();

        internal sealed partial class ScanRunner : RegexRunner
        {
            protected override void Scan(global::System.ReadOnlySpan<char> inputSpan)
            {
                while ((TryFindNextPossibleStartingPosition(inputSpan) 
                            && ((TryMatchAtCurrentPosition(inputSpan) != true) 
                            && (runtextpos != inputSpan.Length))))
                {
                    runtextpos = (runtextpos + 1);
                    if ((RegexRuntimeConfig.HasTimeout == true))
                    {
                        CheckTimeout();
                    }
                }
            }
        }
    }
}
