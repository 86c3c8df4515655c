internal static partial class RuntimeSettings {
    
    private static int settingValue;
    
    static RuntimeSettings() {
        ehm();
    }
}
