internal sealed partial class ReaderState
{
    private StateKind kind;
    internal ProtocolSession table;
    internal int count;
    internal uint offset;
    internal uint limit;
    internal int depth;
    internal int index;
    internal DeflateState checksum;
    private bool expectHeader = true;

    public ReaderState()
    {
    }

    public ReaderState(bool expectHeader)
    {
        this.expectHeader = expectHeader;
    }

    private static readonly byte[] syncMarker = new byte[] { 0, 0, 255, 255 };
}
