internal readonly struct ThreeIntHeader
{
    private readonly int first;
    private readonly int second;
    private readonly int third;

    public static readonly int size;

    static unsafe ThreeIntHeader()
    {
        size = sizeof(ThreeIntHeader);
    }
}
