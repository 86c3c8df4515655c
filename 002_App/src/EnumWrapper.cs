using System;

internal sealed partial class EnumWrapper : ComponentBase
{
    private enum EnumDefaultHolder
    {
        Value = 0,
    }

    private Enum value;

    public EnumWrapper(Enum type)
        : this()
    {
        this.value = type ?? EnumDefaultHolder.Value;
    }
}
