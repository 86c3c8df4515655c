/*
 * Wraps a failed WMI call in an exception whose message is the object's ErrorDescription text and
 * whose ErrorCode comes from that same object; each source type also has a variant that keeps an
 * inner exception.
 */
using System;
using System.Management;
using System.Runtime.Versioning;

/// <summary>
/// Exception with WMI error code
/// </summary>
[SupportedOSPlatform(platformName: "windows")]
internal sealed partial class WmiOperationException : Exception
{
    public readonly ushort ErrorCode;

    public WmiOperationException(ManagementObject @object)
        : base(message: FormatWmiExceptionMessage(@object))
    {
        // The unboxing cast throws InvalidCastException unless the property holds a boxed UInt16,
        // and NullReferenceException if it holds null.
        ErrorCode = (ushort)@object[propertyName: ResourceStrings.GetString(114861642)];
    }

    public WmiOperationException(WmiObject3 @object)
        : base(message: FormatWmiExceptionMessage(@object))
    {
        ErrorCode = @object.ErrorCode;
    }

    public WmiOperationException(ManagementObject @object, Exception e)
        : base(message: FormatWmiExceptionMessage(@object), innerException: e)
    {
        ErrorCode = (ushort)@object[propertyName: ResourceStrings.GetString(114861642)];
    }

    public WmiOperationException(WmiObject3 @object, Exception e)
        : base(message: FormatWmiExceptionMessage(@object), innerException: e)
    {
        ErrorCode = @object.ErrorCode;
    }

    /// <summary>
    /// The job's own description of its error.
    /// </summary>
    private static string FormatWmiExceptionMessage(ManagementBaseObject job) => job["ErrorDescription"] as string;

    /// <summary>
    /// Reads the description from the wrapped late-bound object through the ManagementBaseObject
    /// overload, where a non-string value becomes a null message.
    /// </summary>
    private static string FormatWmiExceptionMessage(WmiObject3 job) => FormatWmiExceptionMessage(job.LateBoundObject);
}
