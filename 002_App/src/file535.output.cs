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
}
