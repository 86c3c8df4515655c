internal sealed class ChannelBuffer
{
    internal byte[] Header;
    internal byte[] Payload;
    internal byte[] Trailer;
    internal int Length;
    private byte[] savedHeader;
    private byte[] savedPayload;
    private byte[] savedTrailer;
    private short headerSize;
    private short trailerSize;
    private string name;
    private bool finished;
    public byte[] Output;
    private int maxCount = 1000;

    private ChannelBuffer(string name, int length)
    {
        this.name = name;
        Length = length;
    }
}
