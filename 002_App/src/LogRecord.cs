using System;
using System.Text;

internal sealed class LogRecord : DescriptorBase
{
    internal EnumKind kind;
    internal RecordOwner2 origin;
    internal DateTime timestamp;

    public override string ToString()
    {
        return new StringBuilder()
            .Append(origin.ToString() + ' ')
            .Append(EnumHelper.GetDescription(kind) + ' ')
            .Append(timestamp.ToString(ResourceStrings.GetString(114844468))).ToString();
    }
}
