using System;

internal sealed class CustomFormatProvider : IFormatProvider, ICustomFormatter
{
    public static readonly CustomFormatProvider Default = new CustomFormatProvider();

    public object GetFormat(System.Type formatType)
    {
        return formatType == typeof(ICustomFormatter) ? this : null;
    }

    public string Format(string fmt, object arg, IFormatProvider formatprovider)
    {
        if (arg == null)
        {
            return System.String.Empty;
        }

        string computed = (arg as System.IFormattable)?.ToString(fmt, formatprovider);

        return computed ?? (arg.ToString() ?? System.String.Empty);
    }
}
