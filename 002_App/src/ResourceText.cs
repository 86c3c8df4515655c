internal static class ResourceText
{
    public static string ResourceTextOne = ResourceStrings.GetString(115030945);
    public static string ResourceTextTwo = ResourceStrings.GetString(115030915);
    public static string ResourceTextThree = ResourceStrings.GetString(115030933);
    public static string ResourceTextFour = ResourceStrings.GetString(115031026);
    public static string ResourceTextFive = ResourceStrings.GetString(115030564);
}
