internal readonly struct FixedLayoutRecord
{
    private readonly ushort word1;
    private readonly ushort word2;
    private readonly ushort word3;
    private readonly ushort word4;
    private readonly ushort word5;
    private readonly ushort word6;
    private readonly ushort word7;
    private readonly ushort word8;
    private readonly uint dword1;
    private readonly uint dword2;
    private readonly int int1;
    private readonly ushort word9;
    private readonly ushort word10;
    private readonly long longValue;
    private readonly uint dword3;
    private readonly int int2;
    private readonly RecordKind kind;
    private readonly int int3;
    private readonly uint dword4;
    private readonly ushort word11;
    private readonly ushort word12;
    private readonly AccessRights access;
    private readonly AccessRights secondaryAccess;
    private static readonly int size;

    public FixedLayoutRecord(in FixedLayoutRecord source, RecordKind kind, AccessRights secondaryAccess)
    {
        this = source;
        this.kind = kind;
        this.secondaryAccess = secondaryAccess;
    }

    public FixedLayoutRecord(ushort word1, ushort word2, ushort word3, ushort word4, RecordKind kind, uint dword1, uint dword2, int int1, ushort word9, ushort word10, long longValue, uint dword3, int int2, int int3, uint dword4, ushort word11, ushort word12, in AccessRights access)
    {
        this = default;
        this.word1 = word1;
        this.word2 = word2;
        this.word3 = word3;
        this.word4 = word4;
        this.kind = kind;
        this.dword1 = dword1;
        this.dword2 = dword2;
        this.int1 = int1;
        this.word9 = word9;
        this.word10 = word10;
        this.longValue = longValue;
        this.dword3 = dword3;
        this.int2 = int2;
        this.int3 = int3;
        this.dword4 = dword4;
        this.word11 = word11;
        this.word12 = word12;
        this.access = access;
    }

    static unsafe FixedLayoutRecord()
    {
        size = sizeof(FixedLayoutRecord);
    }
}
