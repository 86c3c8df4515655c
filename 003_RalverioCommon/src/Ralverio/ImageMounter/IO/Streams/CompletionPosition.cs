using System;
using System.Diagnostics;

namespace Ralverio.ImageMounter.IO.Streams;

/// <summary>
/// Progress of a long copy: one thread moves <see cref="LengthComplete"/> on, another reads the
/// percentage and the time left, estimated from the pace since the start or the last
/// <see cref="Reset"/>.
/// </summary>
public class CompletionPosition
{
    private readonly Stopwatch stopwatch = new();

    public CompletionPosition(long totalLength)
    {
        LengthTotal = totalLength;
        Reset();
    }

    public long LengthTotal { get; set; }

    public long LengthComplete { get; set; }

    /// <summary>
    /// Done share in percent, 0 while the total is unknown.
    /// </summary>
    public double PercentComplete => LengthTotal > 0 ? 100d * LengthComplete / LengthTotal : 0d;

    /// <summary>
    /// Time left at the pace so far; null until some bytes are done or while the total is unknown.
    /// </summary>
    public TimeSpan? EstimatedTimeRemaining
    {
        get
        {
            var complete = LengthComplete;
            var total = LengthTotal;

            if (complete <= 0 || total <= 0)
            {
                return null;
            }

            var elapsed = stopwatch.Elapsed;
            return TimeSpan.FromTicks((long)(elapsed.Ticks * ((double)Math.Max(total - complete, 0) / complete)));
        }
    }

    public void Reset()
    {
        LengthComplete = 0;
        stopwatch.Restart();
    }
}
