internal readonly partial struct StateSnapshot
{
    private readonly short kind;

    private readonly short subKind;

    private readonly int count;

    private readonly long offset;

    private readonly long length;

    private readonly long position;

    private readonly long startTicks;

    private readonly long endTicks;

    private readonly uint lowFlags;

    private readonly uint highFlags;

    private readonly AccessControlList accessControl;

    private readonly short reserved1;

    private readonly short reserved2;

    private readonly short reserved3;

    private readonly short reserved4;

    private readonly short reserved5;

    private readonly int reserved6;

    private readonly long reserved7;

    public StateSnapshot(in StateSnapshot s, bool reset)
    {
        this = s;

        if (reset)
        {
            accessControl = aiza() & ~(AccessControlList)1025;
            startTicks = 0;
            endTicks = 0;
        }
    }
}
