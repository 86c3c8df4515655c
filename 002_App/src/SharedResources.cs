internal static partial class SharedResources
{
    private static readonly System.Guid providerGuid = new System.Guid(ResourceStrings.GetString(114833169));
}
