using System;

internal class BufferedByteSource : ByteCodec
{
    internal byte[] buffer;
    internal int bufferPosition;
    internal bool isFinished;
    internal BlockTransform2 inputSource;

    public BufferedByteSource(BlockTransform2 transform)
    {
        if (transform == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(114896901));
        }

        inputSource = transform;
        buffer = new byte[transform.GetBlockSize()];
        bufferPosition = 0;
    }
}
