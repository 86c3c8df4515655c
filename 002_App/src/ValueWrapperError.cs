using System;

internal sealed class ValueWrapperError : ComponentBase
{
    private object value;

    public ValueWrapperError(object value) : base(25)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }

        this.value = value;
    }
}
