// Plain stand-in for the licence service. The real check runs inside the obfuscator's hidden
// resource code, which is not rebuilt. It always answers unlicensed: no key is installed, and
// purchase and licence entry change nothing.
using System.Windows;

internal static partial class AppEnvironment
{
    /// <summary>
    /// The licence gate: features behind it stay off, and the about box opens in their place.
    /// </summary>
    internal static bool aeri => HasLicenseKey;

    internal static bool HasLicenseKey => false;

    /// <summary>
    /// Set before purchase or licence entry; the stand-in only keeps it.
    /// </summary>
    internal static bool LicenseTrusted { get; set; }

    internal static void PurchaseLicense(Window owner)
    {
    }

    internal static void EnterLicense(Window owner)
    {
    }
}
