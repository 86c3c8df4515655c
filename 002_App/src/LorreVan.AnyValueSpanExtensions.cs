using System.Management;

/// <summary>
/// BitLocker management definitions.
/// </summary>
internal static class BitLockerNative
{
    /// <summary>
    /// Management scope for BitLocker queries.
    /// </summary>
    private static readonly ManagementScope scope = new ManagementScope(ResourceStrings.tds(114828619));

    /// <summary>
    /// The BitLocker object of a volume, by its volume name.
    /// </summary>
    public static ManagementObjectComponent GetEncryptableVolume(string volume) => new ManagementObjectComponent(scope, volume);

    /// <summary>
    /// Key protector types.
    /// </summary>
    public enum KeyProtectorType : uint
    {
        All = 0u,
        TPM = 1u,
        ExternalKey = 2u,
        NumericPassword = 3u,
        TPMandPIN = 4u,
        TPMandStartupKey = 5u,
        TPMandPINandStartupKey = 6u,
        PublicKey = 7u,
        Passphrase = 8u,
        TPMCertificate = 9u,
        SID = 10u,
    }

    /// <summary>
    /// Volume conversion status.
    /// </summary>
    public enum ConversionStatus : uint
    {
        FullyDecrypted = 0u,
        FullyEncrypted = 1u,
        EncryptionInProgress = 2u,
        DecryptionInProgress = 3u,
        EncryptionPaused = 4u,
        DecryptionPaused = 5u,
    }

    /// <summary>
    /// Result codes.
    /// </summary>
    public enum BitLockerResult : uint
    {
        S_OK = 0u,
        FVE_E_LOCKED_VOLUME = 0x80310000u,
        FVE_E_FAILED_AUTHENTICATION = 0x80310027u,
    }

    /// <summary>
    /// Encryption methods.
    /// </summary>
    public enum EncryptionMethod : uint
    {
        None = 0u,
        AES_128_WITH_DIFFUSER = 1u,
        AES_256_WITH_DIFFUSER = 2u,
        AES_128 = 3u,
        AES_256 = 4u,
        HARDWARE_ENCRYPTION = 5u,
        XTS_AES_128 = 6u,
        XTS_AES_256 = 7u,
        UNKNOWN = 0xFFFFFFFFu,
    }
}
