using System;

internal sealed class ServiceConfigurator
{
	private readonly VolumeInfo _Volume;

	private readonly DisposableHandle _Handle;

	private BaseHandler _Handler;

	public ServiceConfigurator(DisposableHandle handle)
	{
		_Handler = new InMemoryStorage();

		var volume = new VolumeInfo();
		volume.SetVersion(200);
		volume.MountPoint = string.Empty;
		volume.SetLabel(string.Empty);
		volume.SetEnabled(false);
		volume.SetKind(AccessFlags.None);
		volume.SetTimeout(TimeSpan.FromSeconds(20));
		volume.SetSectorSize(512);
		volume.SetSerial(512);
		volume.SetIndex(0);

		_Volume = volume;
		_Handle = handle;
	}

	public delegate void ConfigureAction(VolumeInfo volume);
}
