/*
 * Wraps a string in a readonly struct whose equality compares the wrapped strings by ordinal
 * value.
 */
using System;

public readonly partial struct StringValue : IEquatable<StringValue>
{
    private readonly string _value;

    public string Value
    {
        get => _value;
        init => _value = value;
    }

    /// <summary>
    /// Ordinal comparison makes "a" and "A" unequal, while two default instances, both null,
    /// compare equal.
    /// </summary>
    public bool Equals(StringValue other) => string.Equals(_value, other._value, StringComparison.Ordinal);
}
