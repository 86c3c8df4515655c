/// <summary>
/// Three integer values.
/// </summary>
internal readonly struct IntTriple
{
    public readonly int First;

    public readonly int Second;

    public readonly int Third;

    /// <summary>
    /// Size of this structure in bytes.
    /// </summary>
    public static readonly int Size;

    static unsafe IntTriple()
    {
        Size = sizeof(IntTriple);
    }
}
