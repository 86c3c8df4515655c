using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;

public sealed class VirtualDiskHost : IDisposableChildren
{
	public VirtualDiskHost()
	{
		this.createdUtc = DateTime.UtcNow;
		this.children = new ConcurrentBag<IDisposableChildren>();
		this.sessions = new ConcurrentDictionary<Guid, Session2>();
		this.process = new WeakReference<Process>(null);
	}

	private IVirtualDiskService service;

	private string imagePath;

	private DevioServiceFactory.VirtualDiskAccess diskAccess;

	private bool readOnly;

	private DeviceFlags deviceFlags;

	private bool fakeMbr;

	private bool autoDelete;

	private int sectorSize;

	private string providerName;

	private int port;

	private string writeOverlayPath;

	private bool isRunning;

	private int deviceNumber;

	private bool hasExited;

	private long diskSize;

	private StringDictionary properties;

	private readonly DateTime createdUtc;

	private readonly ConcurrentBag<IDisposableChildren> children;

	private readonly ConcurrentDictionary<Guid, Session2> sessions;

	private readonly WeakReference<Process> process;

	private string displayName;

	private bool isMounted;

	private bool isPhysicalDisk;

	private IReadOnlyCollection<LookupKey> details;

	public ConcurrentBag<IDisposableChildren> Children => children;

	public IVirtualDiskService GetVirtualDiskService() => service;

	public void SetDisplayName(string value) => displayName = value;

	public void SetImagePath(string value) => imagePath = value;

	public void SetIsMounted(bool value) => isMounted = value;

	public void SetAccess(DevioServiceFactory.VirtualDiskAccess value) => diskAccess = value;

	public void SetIsPhysicalDisk(bool value) => isPhysicalDisk = value;

	public void SetDeviceFlags(DeviceFlags value) => deviceFlags = value;

	public void SetService(IVirtualDiskService value) => service = value;

	public void SetFakeDiskSignature(bool value) => fakeMbr = value;

	public void SetDetails(IReadOnlyCollection<LookupKey> value) => details = value;

	// The write overlay, when it is deleted with the disk.
	public string GetUserDataPath() => autoDelete ? writeOverlayPath : null;

	// The disk takes its writes in an overlay, so the image itself stays as it was.
	public bool SupportsWriteOverlay() => (deviceFlags & DeviceFlags.WriteOverlay) == DeviceFlags.WriteOverlay;

	/// <summary>
	/// The program last started for this disk's machine, while it runs.
	/// </summary>
	public WeakReference<Process> RunningProcess => process;

	/// <summary>
	/// The machines running on this disk, by machine id.
	/// </summary>
	public ConcurrentDictionary<Guid, Session2> Sessions => sessions;

	/// <summary>
	/// The machine's program is started again while a machine of this disk still runs (its
	/// EnabledState is 2).
	/// </summary>
	public bool NeedsRetry() => sessions.Keys.Any(id =>
	{
		using var machine = WmiDiskHelper.GetVirtualMachine(WmiDiskHelper.GetScope(null), id.ToString());
		return machine?.EnabledState == 2;
	});

	// The image file the disk is served from.
	public string GetImagePath() => imagePath;
}
