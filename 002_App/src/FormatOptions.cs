using System.Globalization;

internal sealed class FormatOptions : BaseHandler
{
    private readonly string formatString;

    private readonly DateTimeFormatInfo dateTimeFormat;

    public FormatOptions(string format = "", DateTimeFormatInfo dateTimeFormat = null)
    {
        this.formatString = format;
        this.dateTimeFormat = dateTimeFormat;
    }
}
