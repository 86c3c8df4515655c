internal readonly struct RecordLayout
{
    private readonly int start;
    private readonly int length;

    private readonly int count;
    private readonly int flags;
    private readonly int reserved;

    private static readonly int layoutSize;

    static unsafe RecordLayout()
    {
        int size = sizeof(RecordLayout);
        layoutSize = size;
    }
}
