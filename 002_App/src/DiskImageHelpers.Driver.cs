using System;

internal static partial class DiskImageHelpers
{
	/// <summary>
	/// Version of the installed virtual SCSI adapter driver. The driver's version query is not
	/// part of this program's sources, so asking for it fails.
	/// </summary>
	public static Version DriverVersion =>
		throw new NotSupportedException("The adapter driver's version query is not part of this program");
}
