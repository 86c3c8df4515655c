// Stand-in for the obfuscator's hidden string table. The table stays hidden:
// every lookup returns the id itself as invariant text, nothing more.
using System.Globalization;

public static class ResourceStrings
{
    public static string GetString(int id) => id.ToString(CultureInfo.InvariantCulture);

    public static string tds(int id) => id.ToString(CultureInfo.InvariantCulture);

    public static string pka(int id) => id.ToString(CultureInfo.InvariantCulture);

    public static string Get(int id) => id.ToString(CultureInfo.InvariantCulture);

    public static string GetResourceString(int id) => id.ToString(CultureInfo.InvariantCulture);
}
