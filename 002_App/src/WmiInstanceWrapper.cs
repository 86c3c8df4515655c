using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// A virtual machine (its computer-system object).
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class WmiInstanceWrapper : WmiObjectBase
{
    private const string ClassName = "Msvm_ComputerSystem";

    public WmiInstanceWrapper(ManagementPath path)
        : base(null, path)
    {
    }

    public WmiInstanceWrapper(ManagementBaseObject managementObject)
        : base(managementObject)
    {
    }

    public static IEnumerable<WmiInstanceWrapper> GetInstances(ManagementScope scope, string condition)
        => WmiHelpers.GetInstances(scope, WmiHelpers.VirtualizationNamespace, ClassName, condition).Cast<ManagementObject>().Select(obj => new WmiInstanceWrapper(obj));

    public string ElementName => (string)LateBoundObject[ResourceStrings.GetString(114863977)];

    /// <summary>
    /// The machine's id, a Guid as text.
    /// </summary>
    public string Name => (string)LateBoundObject["Name"];

    public ManagementObject abzu => (ManagementObject)LateBoundObject;

    public ushort EnabledState => (ushort)LateBoundObject["EnabledState"];

    /// <summary>
    /// How long the machine has run since it was started; zero while it is off.
    /// </summary>
    public TimeSpan OnTime => TimeSpan.FromMilliseconds((ulong?)LateBoundObject["OnTimeInMilliseconds"] ?? 0);

    /// <summary>
    /// When the machine was made.
    /// </summary>
    public DateTime InstallDate => LateBoundObject["InstallDate"] is string date ? ManagementDateTimeConverter.ToDateTime(date) : default;

    public uint RequestStateChange(ushort requestedState, out ManagementPath job)
    {
        var outParams = Invoke(nameof(RequestStateChange), "RequestedState", requestedState);
        job = OutPath(outParams, "Job");
        return ReturnValue(outParams);
    }
}
