readonly struct RecordTypeHeader : IStoreRecord
{
    private readonly long recordType;

    public long RecordType => recordType;

    public override string ToString()
    {
        return System.Text.Json.JsonSerializer.Serialize(this);
    }
}
