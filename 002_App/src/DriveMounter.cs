/*
 * Mounts the default device I/O service provider as a drive or folder and hands back one mount
 * request that describes the running server. The method is an iterator, so nothing starts until
 * the caller enumerates it. After the server starts, its unhandled-exception and shutdown events
 * feed a shared MountState that a polling loop checks. Failure or cancellation disposes the server
 * and throws instead of yielding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.IO.Native;

internal static partial class DriveMounter
{
    internal static IEnumerable<MountRequest> MountDrive(bool writable, string mountPoint, CancellationToken cancellationToken)
    {
        var state = new MountState();

        // With no provider the sequence is empty and nothing is mounted.
        if (ServiceDefaults.Provider == null)
        {
            yield break;
        }

        var options = new DriveOptions(writable);

        if (mountPoint == null)
        {
            mountPoint = $"{NativeFileIO.FindFirstFreeDriveLetter()}{ResourceStrings.GetString(114927694)}";
        }

        // Paths longer than three characters are created as directory mount points, while a bare
        // root such as "E:\" (length 3) is used as is.
        if (mountPoint.Length > 3)
        {
            Directory.CreateDirectory(mountPoint);
        }

        var serviceFlags = ServiceFlags.ExclusiveWrite;
        // Read-only mounts add TemporaryIO on top of ExclusiveWrite.
        if (!writable)
        {
            serviceFlags |= ServiceFlags.TemporaryIO;
        }

        var server = new DevioServer(ServiceDefaults.Provider ?? throw new NotSupportedException(ResourceStrings.GetString(114834233)), options, mountPoint, null, null, null, serviceFlags, true, null, null, null, 512, 512);

        state.Failed = false;
        state.Error = null;
        // Both events go to one handler so the wait loop sees either kind of stop through the
        // shared state.
        server.ServiceUnhandledException += state.OnServiceStopped;
        server.ServiceShutdown += state.OnServiceStopped;

        server.Start();

        var mountpointdrive = new DriveInfo(server.MountPoint);
        // Polls every 500 ms with no timeout; only readiness, failure or cancellation ends the
        // wait.
        while (!state.Failed && !cancellationToken.IsCancellationRequested && !mountpointdrive.IsReady)
        {
            Thread.Sleep(500);
        }

        if (state.Failed || cancellationToken.IsCancellationRequested)
        {
            server.Dispose();
            server = null;
            // A captured service error is rethrown wrapped, and otherwise cancellation raises
            // OperationCanceledException.
            if (state.Error != null)
            {
                throw new TargetInvocationException(state.Error);
            }

            cancellationToken.ThrowIfCancellationRequested();
        }

        // Writable picks read-write file system access, and otherwise the ReadOnly device flag is
        // added to Removable.
        if (writable)
        {
            yield return new MountRequest { server, ResourceStrings.GetString(114935470), DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem, DeviceFlags.Removable };
        }
        else
        {
            yield return new MountRequest { server, ResourceStrings.GetString(114935470), DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem, DeviceFlags.ReadOnly | DeviceFlags.Removable };
        }
    }
}
