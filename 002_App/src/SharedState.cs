internal static partial class SharedState
{
    private static ScopedAccessor accessor;

    private static bool initialized;

    private static readonly BigIntegerValue publicExponent = BigIntegerValue.FromUInt64(65537ul);

    private static readonly byte[] keyData = LoadKeyData();

    private static readonly object syncRoot = new object();
}
