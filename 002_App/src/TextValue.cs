public readonly record struct TextValue
{
    public TextValue(string value)
    {
        Value = value;
    }

    public string Value { get; init; }
}
