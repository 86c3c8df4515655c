using System;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
internal sealed class ValueAttribute : Attribute
{
    private double value;

    public ValueAttribute(double value)
    {
        this.value = value;
    }

    private static readonly ValueAttribute Default = new ValueAttribute(0d);

    public double Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
