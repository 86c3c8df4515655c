internal sealed class RecordEntry : DiskEventArgs
{
    private int length;
    private string detail;

    internal RecordEntry(string path, bool isCreated, int index, int length, FileRecord2 record, string detail)
        : base(path, isCreated ? RecordKind2.Created : RecordKind2.Deleted)
    {
        Assign(index);
        Assign(record);
        this.length = length;
        this.detail = detail;
    }
}
