/*
 * Resolves two SIDs once, at type initialization: the built-in Administrators group and the user
 * of the process's current Windows identity.
 */
using System.Runtime.Versioning;
using System.Security.Principal;

[SupportedOSPlatform(platformName: "windows")]
internal static partial class WindowsSids
{
    private static readonly SecurityIdentifier AdministratorsSid = new SecurityIdentifier(sidType: WellKnownSidType.BuiltinAdministratorsSid, domainSid: null);

    private static readonly SecurityIdentifier CurrentUserSid = GetCurrentUserSid();

    private static SecurityIdentifier GetCurrentUserSid()
    {
        using WindowsIdentity identity = WindowsIdentity.GetCurrent();
        // The identity is disposed once its user SID has been read.
        return identity.User;
    }
}
