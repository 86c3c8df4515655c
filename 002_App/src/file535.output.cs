using System.IO;

internal static class ResourceLoader
{
	private static readonly WeakArrayHolder<byte> _sharedBuffer;

	private static readonly string _NTbackupSignature;

	private static readonly byte[] _VslImageSignature;

	private static readonly string _DsHeader;

	private static readonly byte[][] _ExpectedVersions;

	/// <summary>
	/// Runs once, before first use, and passes the embedded resource stream to the shared handle.
	/// </summary>
	static ResourceLoader()
	{
		SharedHandle handle = SingletonProvider.GetShared();
		Stream stream = SingletonProvider.GetResourceStream();
		handle.Execute(stream, "n$]X2Za-j>", null);
	}

	/// <summary>
	/// When the licence file with this suffix was last written. The licence data is read by the
	/// hidden runtime code, which is not rebuilt: no licence is ever found, so this is null.
	/// </summary>
	internal static DateTime? LatestLicenseTime(string suffix) => null;

	/// <summary>
	/// The licence held under this name; none is ever found (see LatestLicenseTime), so null.
	/// </summary>
	internal static string GetLicenseInformation(string name) => null;
}
