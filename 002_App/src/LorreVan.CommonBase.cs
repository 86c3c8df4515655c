/// <summary>
/// Block transform holding working buffers sized to the block size of an inner transform.
/// </summary>
internal sealed class CipherBlockBuffers : BlockTransform2
{
    private byte[] firstBlock;

    private byte[] secondBlock;

    private byte[] thirdBlock;

    /// <summary>
    /// Block size.
    /// </summary>
    private int blockSize;

    /// <summary>
    /// The inner transform.
    /// </summary>
    private BlockTransform2 inner;

    private bool flag;

    public CipherBlockBuffers(BlockTransform2 instance)
    {
        inner = instance;
        blockSize = instance.GetBlockSize();
        firstBlock = new byte[blockSize];
        secondBlock = new byte[blockSize];
        thirdBlock = new byte[blockSize];
    }
}
