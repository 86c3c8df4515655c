/*
 * Declares a Stream subclass wrapping a base stream with an int offset that, being readonly, is
 * fixed at construction.
 */
using System.IO;

internal sealed partial class OffsetStream : Stream
{
    private readonly int _offset;
    private Stream _baseStream;

    public override bool CanRead { get; }

    public override bool CanSeek { get; }

    public override bool CanWrite { get; }

    public override long Length { get; }

    public override long Position { get; set; }
}
