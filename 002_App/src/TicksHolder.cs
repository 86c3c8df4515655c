internal sealed partial class TicksHolder : ComponentBase
{
    private long value;

    public TicksHolder(long v) : this()
    {
        value = v;
    }
}
