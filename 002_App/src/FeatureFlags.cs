internal static partial class FeatureFlags
{
    private static readonly bool isSupported;

    static FeatureFlags()
    {
        isSupported = DetectSupport();
    }
}
