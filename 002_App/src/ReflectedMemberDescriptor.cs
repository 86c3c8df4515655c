using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Name and attributes (display name, browsable, category…) of a reflected member, for the
/// descriptors built over it.
/// </summary>
internal sealed class ReflectedMemberDescriptor : MemberDescriptor
{
    public ReflectedMemberDescriptor(MemberInfo memberInfo)
        : base(memberInfo.Name, Attribute.GetCustomAttributes(memberInfo))
    {
    }
}
