internal sealed class EnumAndValue : DescriptorBase
{
    internal EnumKind Kind;

    internal long Value;

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.GetString(114844298));
        builder.Append(EnumHelper.GetName(Kind)).Append(' ').Append(Value.ToString());
        return builder.ToString();
    }
}
