internal sealed class ProcessingSettings : ResourceBase
{
    private EncoderCore encoder;

    private readonly int blockSize;

    private readonly int blockCount;

    public ProcessingSettings(bool enabled, PairedEndpoints endpoints)
    {
        encoder = new EncoderCore();
        encoder.Initialize(enabled, endpoints);
        blockSize = encoder.GetBlockSize();
        blockCount = encoder.GetBlockCount();
    }
}
