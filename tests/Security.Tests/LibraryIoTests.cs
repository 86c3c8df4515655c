using System.Diagnostics;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Xunit;

namespace Security.Tests;

public class LibraryIoTests
{
    [Fact]
    public void QueueDispose_DisposesOffTheCallingThread()
    {
        using var done = new ManualResetEventSlim();
        int? thread = null;
        new DelegateDisposable(() => { thread = Environment.CurrentManagedThreadId; done.Set(); }).QueueDispose();
        Assert.True(done.Wait(5000));
        Assert.NotEqual(Environment.CurrentManagedThreadId, thread);
    }

    private sealed class DelegateDisposable(Action action) : IDisposable
    {
        public void Dispose() => action();
    }

    [Fact]
    public async Task ProcessAwaiterAndRunProcess_GiveExitCode()
    {
        using var process = Process.Start(new ProcessStartInfo("/bin/sh", ["-c", "sleep 0.2; exit 3"]));
        Assert.Equal(3, await new ProcessAwaiter(process));
        Assert.Equal(3, await new ProcessAwaiter(process));

        Assert.Equal(4, await WaitAsyncExtensions.RunProcessAsync("/bin/sh", "-c \"exit 4\""));
    }

    [Fact]
    public void WaitHandlers_RegisteredFiresOnceWaitEventEachTime()
    {
        using var shutdown = new AutoResetEvent(false);
        var calls = 0;
        using (var hook = new RegisteredEventHandler(shutdown, (_, _) => Interlocked.Increment(ref calls)))
        {
            shutdown.Set();
            SpinWait.SpinUntil(() => calls == 1, 5000);
            shutdown.Set();
            Thread.Sleep(100);
        }

        Assert.Equal(1, calls);

        using var signal = new AutoResetEvent(false);
        var signalled = 0;
        var handler = new WaitEventHandler(signal, ownsHandle: false);
        handler.Signalled += (_, _) => Interlocked.Increment(ref signalled);
        signal.Set();
        SpinWait.SpinUntil(() => signalled == 1, 5000);
        signal.Set();
        Assert.True(SpinWait.SpinUntil(() => signalled == 2, 5000));
        handler.Dispose();
        Thread.Sleep(100);
        Assert.Equal(2, signalled);
    }

    [Fact]
    public void NativeStruct_DeviceTypeAndImageOffset()
    {
        var flags = DeviceFlags.ReadOnly | DeviceFlags.Removable | DeviceFlags.DeviceTypeCD | DeviceFlags.FakeDiskSignatureIfZero;
        Assert.Equal(DeviceFlags.DeviceTypeCD, NativeStruct.GetDeviceType(flags));
        Assert.Equal(DeviceFlags.None, NativeStruct.GetDeviceType(DeviceFlags.ReadOnly | DeviceFlags.WriteOverlay));

        Assert.Equal(307200, NativeStruct.GetOffsetByFileExt(@"C:\images\disc.NRG"));
        Assert.Equal(0, NativeStruct.GetOffsetByFileExt("disk.vhdx"));
    }
}
