using System.Text;
using System.Text.RegularExpressions;

internal sealed class FilterDescriptor : DescriptorBase
{
    private Regex _pattern;

    private string _text;

    internal EnumKind Kind;

    private string _value;

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ResourceStrings.tds(114844325));
        builder.Append(EnumHelper.erj(Kind)).Append(ResourceStrings.tds(114844337)).Append(_value).Append('\'');
        return builder.ToString();
    }
}
