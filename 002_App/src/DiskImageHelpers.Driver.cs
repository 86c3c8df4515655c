using System;

internal static partial class DiskImageHelpers
{
	/// <summary>
	/// Version of the installed virtual SCSI adapter driver.
	/// </summary>
	public static Version DriverVersion => Ralverio.ImageMounter.ScsiAdapter.DriverVersion;
}
