/// <summary>
/// A key text kept by the obfuscator's runtime for a later hash lookup; AppEnvironment only makes
/// one from its key.
/// </summary>
internal readonly struct OptionalHashCode(string key)
{
    internal string Key { get; } = key;
}
