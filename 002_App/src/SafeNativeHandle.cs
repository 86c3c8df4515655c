using System.Runtime.Versioning;
using Microsoft.Win32.SafeHandles;

[SupportedOSPlatform("windows")]
internal sealed class SafeNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
	public SafeNativeHandle()
		: base(true)
	{
	}

	protected override bool ReleaseHandle()
	{
		KeyProtectorQuery.H(handle);
		return true;
	}
}
