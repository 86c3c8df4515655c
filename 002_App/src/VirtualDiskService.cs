using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;

using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;

using LTRData.Extensions.Async;

[SupportedOSPlatform("windows")]
internal sealed partial class VirtualDiskService : DiskBase, IVirtualDiskService, IDisposable
{
    private DisposableHandle handle;
    private long? imageOffset;
    private AccessFlags flags;
    private bool writable;
    private ushort? fileFlagsAndAttributes;
    private TimeSpan? mountTimeout;
    private string? virtualDiskId;
    private int physicalSectorSize;
    private NativeSessionHandle? session;

    private readonly Stream imageStream;
    private readonly ConnectionOptions options;
    private readonly string mountPoint;
    private readonly string imagePath;
    private readonly int logicalSectorSize;
    private readonly string? description;
    private bool disposed;
    private readonly Lock syncRoot;

    public VirtualDiskService(DisposableHandle handle, ConnectionOptions options, string mountPoint, Stream imageStream, long? imageOffset, string imagePath, AccessFlags flags = default, bool writable = true, ushort? fileFlagsAndAttributes = null, TimeSpan? mountTimeout = null, string? virtualDiskId = null, int physicalSectorSize = 512, int logicalSectorSize = 512)
    {
        this.handle = handle;
        this.imageOffset = imageOffset;
        this.flags = flags;
        this.writable = writable;
        this.fileFlagsAndAttributes = fileFlagsAndAttributes;
        this.mountTimeout = mountTimeout;
        this.virtualDiskId = virtualDiskId;
        this.physicalSectorSize = physicalSectorSize;
        this.imageStream = imageStream;
        this.options = options;
        this.mountPoint = mountPoint;
        this.imagePath = imagePath;
        this.logicalSectorSize = logicalSectorSize;
        syncRoot = new();
    }

    // IVirtualDiskService implementation

    public string MountPoint
    {
        get { return mountPoint; }
    }
    public bool HasDiskDevice => GetSessionHandle()?.HasDevice() ?? false;

    public Stream? OpenDiskStream(FileAccess access)
    {
        if (GetDiskStream() is null)
        {
            if (GetDevioProvider() is null)
            {
                return null;
            }

            return DevioServiceFactory.OpenImageAsStream(GetDevioProvider(), access);
        }
        else
        {
            return new Ralverio.ImageMounter.IO.Streams.AligningStream(GetDiskStream(), 512, !access.HasFlag(FileAccess.Write), false);
        }
    }

    public Stream? OpenVolumeStream(string name, FileAccess access)
    {
        string? diskName = GetDiskDeviceName();

        if (diskName == null || !name.EndsWith(diskName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return OpenDiskStream(access);
    }

    public bool IsDisposed => disposed;

    public event EventHandler ServiceShutdown
    {
        add
        {
            var current = serviceShutdown;
            while (true)
            {
                EventHandler? original = current;
                EventHandler? combined = (EventHandler?)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref serviceShutdown, combined, original);
                if ((object?)current == original)
                {
                    break;
                }
            }
        }
        remove
        {
            var current = serviceShutdown;
            while (true)
            {
                EventHandler? original = current;
                EventHandler? reduced = (EventHandler?)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref serviceShutdown, reduced, original);
                if ((object?)current == original)
                {
                    break;
                }
            }
        }
    }

    private EventHandler? serviceShutdown;

    public event EventHandler ServiceStopping
    {
        add
        {
            var current = serviceStopping;
            while (true)
            {
                EventHandler? original = current;
                EventHandler? combined = (EventHandler?)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref serviceStopping, combined, original);
                if ((object?)current == (object?)original)
                {
                    break;
                }
            }
        }
        remove
        {
            var current = serviceStopping;
            while (true)
            {
                EventHandler? original = current;
                EventHandler? reduced = (EventHandler?)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref serviceStopping, reduced, original);
                if ((object?)current == (object?)original)
                {
                    break;
                }
            }
        }
    }

    private EventHandler? serviceStopping;

    public event ThreadExceptionEventHandler ServiceUnhandledException
    {
        add
        {
            var current = serviceUnhandledException;
            while (true)
            {
                ThreadExceptionEventHandler? original = current;
                ThreadExceptionEventHandler? combined = (ThreadExceptionEventHandler?)Delegate.Combine(original, value);
                current = Interlocked.CompareExchange(ref serviceUnhandledException, combined, original);
                if ((object?)current == (object?)original)
                {
                    break;
                }
            }
        }
        remove
        {
            var current = serviceUnhandledException;
            while (true)
            {
                ThreadExceptionEventHandler? original = current;
                ThreadExceptionEventHandler? reduced = (ThreadExceptionEventHandler?)Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref serviceUnhandledException, reduced, original);
                if ((object?)current == (object?)original)
                {
                    break;
                }
            }
        }
    }

    private ThreadExceptionEventHandler? serviceUnhandledException;

    public void RemoveDevice()
    {
        Dispose();
    }

    public void RemoveDeviceSafe()
    {
        Dispose();
    }

    public bool WaitForExit(TimeSpan timeout)
    {
        return (GetSessionHandle()?.WaitForExit(timeout.TotalMilliseconds < 0d ? uint.MaxValue : (uint)timeout.TotalMilliseconds) ?? 0) == 0;
    }

    public ValueTask<bool> WaitForExitAsync(TimeSpan timeout)
    {
        return GetSessionHandle()?.WaitForExitAsync(timeout.TotalMilliseconds < 0d ? uint.MaxValue : (uint)timeout.TotalMilliseconds).AsValueTask() ?? ValueTask.FromResult(true);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
