// Stand-in for the Windows security types of a DiscUtils core that no served package holds
// (namespace DiscUtils.Core.WindowsSecurity): only the types and members the program names.
namespace DiscUtils.Core.WindowsSecurity;

/// <summary>A Windows security identifier in its text form, such as "S-1-5-21-1-2-3".</summary>
public sealed class SecurityIdentifier
{
    public SecurityIdentifier(string value)
    {
        Value = value;
    }

    public string Value { get; }

    /// <summary>The identifier with one more sub-authority, such as a user's relative id.</summary>
    public SecurityIdentifier CreateSubSid(uint relativeId) => new($"{Value}-{relativeId}");

    public override string ToString() => Value;
}

/// <summary>Security settings of a file; the program only passes it on.</summary>
public sealed class FileSecurityInfo
{
}
