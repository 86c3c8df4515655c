/*
 * Declares a Stream subclass that reads in blocks over a base stream. It tracks a block index, a
 * uint block size, a buffer position and a block state, and holds a decoder and a source object.
 */
using System.IO;

internal sealed partial class CompressedBlockStream : Stream
{
    private int _blockIndex;
    private bool _isDisposed;
    private StreamSource2 _source;
    private uint _blockSize;
    private Stream _baseStream;
    private StreamDecoder _decoder;
    private int _bufferPosition;
    private BlockState _blockState;

    public override bool CanRead { get; }

    public override bool CanSeek { get; }

    public override bool CanWrite { get; }

    public override long Length { get; }

    public override long Position { get; set; }
}
