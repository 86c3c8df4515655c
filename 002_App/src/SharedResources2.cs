internal static class SharedResources2
{
    private static readonly BigIntegerValue exponent = BigIntegerValue.FromValue(65537ul);
    private static readonly CacheStore cache = new CacheStore();
}
