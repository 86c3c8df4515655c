using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using Ralverio.ImageMounter.Devio.Server.Services;
using LTRData.Extensions.Formatting;

public partial interface IDisposableChildren
{
    ConcurrentBag<IDisposableChildren> Children { get; }

    IVirtualDiskService? GetVirtualDiskService();

    /// <summary>
    /// A file made for this mount alone, deleted once the disk is removed, or null.
    /// </summary>
    string? GetUserDataPath();

    public void DisposeChildren()
    {
        // Each child is removed before its disposal, so a failing child is traced and the loop
        // moves on to the next one.
        while (Children.TryTake(out var child))
        {
            try
            {
                Trace.WriteLine(ResourceStrings.GetString(114820843));

                child.GetVirtualDiskService()?.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Concat(ex.JoinMessages(), ResourceStrings.GetString(114820812)));
            }
        }
    }
}
