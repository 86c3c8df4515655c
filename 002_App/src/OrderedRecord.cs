internal sealed class OrderedRecord : DiskEventArgs {
    private int order;
    internal OrderedRecord(string name, bool isFirst, int index, int order, FileRecord2 record) : 
            base(name, ((RecordKind2)((isFirst ? 9 : 10)))) {
        this.jcn(index);
        this.jcn(record);
        this.order = order;
    }
}
