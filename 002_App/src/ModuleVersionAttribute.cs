using System;




[global::System.AttributeUsage(global::System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[ModuleMarker]
internal sealed class ModuleVersionAttribute : System.Attribute
{

    public readonly int Version;

    public ModuleVersionAttribute(int iIndex)
    {
        Version = iIndex;
    }
}
