/*
 * Declares a Stream subclass that wraps a base stream and stores a long length beside it.
 */
using System.IO;

internal sealed partial class LengthLimitedStream : Stream
{
    private Stream _baseStream;
    private long _length;

    public override bool CanRead { get; }

    public override bool CanWrite { get; }

    public override bool CanSeek { get; }

    public override long Length { get; }

    public override long Position { get; set; }
}
