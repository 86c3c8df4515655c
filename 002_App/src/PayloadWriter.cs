using System.IO;

internal sealed partial class PayloadWriter
{
    public int id;
    private Bzip2BlockEncoder _encoder;
    public MemoryStream buffer;
    public int position;
    public BinaryBuffer binaryWriter;

    public PayloadWriter(int id, int capacity)
    {
        buffer = new MemoryStream();
        binaryWriter = new(buffer);
        SetEncoder(new Bzip2BlockEncoder(binaryWriter, capacity));
        this.id = id;
    }
}
