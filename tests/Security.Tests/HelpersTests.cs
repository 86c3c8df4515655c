using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralverio.ImageMounter.Devio.Server.Services;
using Xunit;

namespace Security.Tests;

public class HelpersTests
{
    public sealed class Row
    {
        [DisplayName("Disk name")]
        public string Name { get; set; } = "";

        public long Size { get; set; }
    }

    [Fact]
    public void SortableBindingList_BindsTheRowsPropertiesAndKeepsItsSortOnInsert()
    {
        var list = new SortableBindingList<Row>();
        list.Add(new Row { Name = "a", Size = 5 });
        list.Add(new Row { Name = "b", Size = 20 });

        var properties = list.GetItemProperties(null);
        Assert.Equal("Disk name", properties["Name"]!.DisplayName);

        ((IBindingList)list).ApplySort(properties["Size"]!, ListSortDirection.Descending);
        list.Add(new Row { Name = "c", Size = 10 });

        Assert.Equal(new[] { "b", "c", "a" }, list.Select(row => row.Name));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Hold(ref WeakArrayHolder<byte> holder) => holder.SetArray(new byte[] { 1, 2, 3 });

    [Fact]
    public void WeakArrayHolder_GivesBackItsContentsAfterTheArrayIsCollected()
    {
        var holder = new WeakArrayHolder<byte>("helpers-test");
        Hold(ref holder);

        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        Assert.Equal(new byte[] { 1, 2, 3 }, holder.GetArray());
        holder.ClearArray();
        Assert.Null(holder.GetArray());
    }

    private sealed class Service(bool fails) : IVirtualDiskService
    {
        public bool IsDisposed { get; private set; }
        public bool HasDiskDevice => true;
        public Stream OpenDiskStream(FileAccess access) => throw new NotSupportedException();
        public Stream OpenVolumeStream(string volumeName, FileAccess access) => throw new NotSupportedException();
        public string GetDiskDeviceName() => "";
        public void RemoveDevice() { }
        public void RemoveDeviceSafe() { }

        public void Dispose()
        {
            IsDisposed = true;
            if (fails)
                throw new IOException("in use");
        }
    }

    private sealed class Host(IVirtualDiskService? service) : IDisposableChildren
    {
        public ConcurrentBag<IDisposableChildren> Children { get; } = new();
        public IVirtualDiskService? GetVirtualDiskService() => service;
        public string? GetUserDataPath() => null;
    }

    [Fact]
    public void DisposeChildren_TakesEveryChildAndGoesOnPastOneThatFails()
    {
        var failing = new Service(fails: true);
        var healthy = new Service(fails: false);
        IDisposableChildren parent = new Host(null);
        parent.Children.Add(new Host(failing));
        parent.Children.Add(new Host(null));
        parent.Children.Add(new Host(healthy));

        parent.DisposeChildren();

        Assert.Empty(parent.Children);
        Assert.True(failing.IsDisposed);
        Assert.True(healthy.IsDisposed);
    }
}
