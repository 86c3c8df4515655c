using System;
using System.ComponentModel;
using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// The late-bound core that the WMI wrappers written without a generated half share: the wrapped
/// object, its scope and path, committing changes and calling its methods.
/// </summary>
[SupportedOSPlatform("windows")]
internal abstract class WmiObjectBase : Component
{
    protected WmiObjectBase(ManagementBaseObject managementObject)
    {
        LateBoundObject = managementObject;
    }

    protected WmiObjectBase(ManagementScope scope, ManagementPath path)
        : this(new ManagementObject(scope, path, null))
    {
    }

    public ManagementBaseObject LateBoundObject { get; }

    public ManagementScope Scope => (LateBoundObject as ManagementObject)?.Scope;

    public ManagementPath GetPath() => (LateBoundObject as ManagementObject)?.Path;

    public void CommitObject() => (LateBoundObject as ManagementObject)?.Put();

    /// <summary>
    /// Calls a method with name/value pairs as input and returns its output parameters.
    /// </summary>
    protected ManagementBaseObject Invoke(string methodName, params object[] namesAndValues)
    {
        var managementObject = (ManagementObject)LateBoundObject;
        var inParams = managementObject.GetMethodParameters(methodName);

        for (var i = 0; i < namesAndValues.Length; i += 2)
        {
            inParams[(string)namesAndValues[i]] = namesAndValues[i + 1];
        }

        return managementObject.InvokeMethod(methodName, inParams, null);
    }

    protected static ManagementPath OutPath(ManagementBaseObject outParams, string name)
        => outParams[name] is string path ? new ManagementPath(path) : null;

    protected static ManagementPath[] OutPaths(ManagementBaseObject outParams, string name)
        => outParams[name] is string[] paths ? Array.ConvertAll(paths, path => new ManagementPath(path)) : null;

    protected static uint ReturnValue(ManagementBaseObject outParams) => Convert.ToUInt32(outParams["ReturnValue"]);

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            LateBoundObject?.Dispose();
        }

        base.Dispose(disposing);
    }
}
