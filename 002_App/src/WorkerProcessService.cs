/*
 * Starts a second instance of the current executable as a worker that serves the virtual disk, and
 * ties this service's lifetime to it. The constructor rebuilds a command line from this process's
 * own arguments plus the requested options, starts the worker with stderr captured, then polls for
 * a sync file named after a random id until it appears or the worker exits. A worker that has
 * exited by then becomes an InvalidOperationException carrying its stderr; otherwise the exit
 * handler later clears the stored sync path and disposes the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>Virtual disk served by a separate worker process</summary>
internal sealed partial class WorkerProcessService : DevioNoneService
{
    /// <summary>Constructor</summary>
    /// <param name="imagePath">Path to image file.</param>
    /// <param name="diskSize">Virtual size of disk.</param>
    /// <param name="access">Virtual disk access mode.</param>
    /// <param name="backingFileProviderType">Backing file provider type requested on command line.</param>
    /// <param name="composite">CompositeFileImage option</param>
    /// <param name="verbose">Requests output from the worker process</param>
    /// <param name="flags">Additional device flags.</param>
    /// <param name="scsiAdapterNumber">Requested SCSI adapter number</param>
    /// <param name="preventDownClean">CompletionNoDelete option</param>
    /// <param name="vendorParam">Optional strings to set image vendor identification</param>
    /// <exception cref="System.InvalidOperationException">Server process could not be started.</exception>
    public WorkerProcessService(
        string? imagePath,
        long diskSize,
        DevioServiceFactory.VirtualDiskAccess access,
        DevioServiceFactory.ProviderType? backingFileProviderType,
        bool composite,
        bool verbose,
        DeviceFlags flags,
        Guid? scsiAdapterNumber,
        bool preventDownClean,
        StringDictionary? vendorParam
        )
        : base(imagePath, diskSize, access)
    {
        DiskSize = diskSize;

        var processArgs = Ralverio.ImageMounter.IO.Native.NativeFileIO.GetProcessCommandLineAsArgumentArray();
        var commandLineArgs = Environment.GetCommandLineArgs();
        // Keeps the native arguments after the executable that the managed argument array lacks:
        // with 5 native and 3 managed entries, Skip(1) then Take(2) copies the second and third.
        var arguments = new List<string>(processArgs.Skip(1).Take(processArgs.Length - commandLineArgs.Length));
        arguments.Add(preventDownClean ? "--cnd" : "--cd");
        // Random id passed through --isolated-process-id; the same id names the sync file polled
        // below, so each worker gets its own file name.
        var isolatedProcessArg = Random.Shared.NextInt64().ToString(CultureInfo.InvariantCulture);
        arguments.Add("--isolated-process-id" + ":" + isolatedProcessArg);

        if (backingFileProviderType != null)
            arguments.Add($"--provider:{backingFileProviderType}");

        if (access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal)
        {
            arguments.Add("--readwrite");
        }
        else
        {
            arguments.Add("--readonly");
        }

        if (composite)
        {
            arguments.Add("--composite");
        }

        if (!string.IsNullOrWhiteSpace(imagePath))
        {
            arguments.Add("--filename" + ":" + imagePath);
        }

        if (scsiAdapterNumber != null)
        {
            arguments.Add("--adapter" + ":" + scsiAdapterNumber);
        }

        // A nonzero console window handle forces verbose mode; then the worker's output is not
        // redirected below, while without a console verbose output is read and sent to Trace.
        var hasConsoleWindow = AppEnvironment.GetConsoleWindow() != 0;
        if (hasConsoleWindow)
        {
            verbose = true;
        }

        if (verbose)
        {
            arguments.Add("--verbose");
        }

        for (int i = 0; i < arguments.Count; ++i)
        {
            // Wraps arguments containing spaces in quotes unless they already hold one, since all
            // arguments are joined with single spaces; vendor arguments are appended after this
            // loop and are not wrapped.
            if (arguments[i].Contains(' ') && !arguments[i].Contains('"'))
            {
                arguments[i] = @""""+ arguments[i] +@"""";
            }
        }

        if (vendorParam != null)
            foreach (string key in vendorParam.Keys)
            {
                var val = vendorParam[key];
                if (val != null)
                    arguments.Add($"--vendor{key}:{val}");
            }

        var process = new Process
        {
            EnableRaisingEvents = true
        };
        var processError = new System.Text.StringBuilder();
        var processStarted = false;

        try
        {
            process.StartInfo.FileName = Environment.ProcessPath!;
            process.StartInfo.Arguments = string.Join(' ', arguments);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;

            if (verbose && !hasConsoleWindow)
            {
                process.StartInfo.RedirectStandardOutput = true;
            }
            process.StartInfo.RedirectStandardError = true;

            Trace.WriteLine("Starting backing process " + process.StartInfo.FileName + " " + process.StartInfo.Arguments);

            process.Start();

            if (verbose && !hasConsoleWindow)
            {
                process.OutputDataReceived += (sender, e) => Trace.WriteLine(e.Data);
            }

            // Stderr lines arrive on another thread, so both these appends and the read in the
            // failure path lock the builder.
            process.ErrorDataReceived += (sender, e) =>
            {
                lock (processError)
                    processError.AppendLine(e.Data);
            };

            if (verbose && !hasConsoleWindow)
            {
                process.BeginOutputReadLine();
            }
            // Asynchronous reading can only begin after Start.
            process.BeginErrorReadLine();

            // Wait for synchronization request handle

            var syncFilePath = "sync-" + isolatedProcessArg;

            var progressText =
                $"Waiting for mount process PID {process.Id} to synchronize";

            // Checks for the sync file in the current directory, then waits up to 1200 ms for
            // exit; the loop ends when the file appears or the worker has exited.
            while (! File.Exists(syncFilePath))
            {
                Trace.WriteLine(progressText);

                if (process.WaitForExit(1200))
                    break;
            }

            process.Exited += OnProcessExited;

            // An exited worker is treated as a failed start even if the sync file appeared; the
            // 400 ms pause lets remaining stderr lines reach the builder before it is read, and
            // exit code 1 shows as 0x00000001.
            if (process.HasExited)
            {
                Thread.Sleep(400);

                string errmsg;
                lock (processError)
                    errmsg =
                        $"Could not start device server process, exit code 0x{process.ExitCode:X8}\r\n\r\nProcess output: {processError}";

                Trace.WriteLine(errmsg);

                throw new InvalidOperationException(errmsg);
            }

            Trace.WriteLine($"Synchronization with PID {process.Id}");

            Offset = Ralverio.ImageMounter.IO.Native.NativeStruct.GetOffsetByFileExt(imagePath);

            AdditionalFlags = flags;

            processToNullOnExit = syncFilePath;

            processStarted = true;
        }
        finally
        {
            // Disposes the Process only when startup did not finish; after success it stays
            // undisposed so its Exited event can still reach OnProcessExited.
            if (process != null && !processStarted)
            {
                ((IDisposable)process).Dispose();
            }
        }
    }

    /// <summary>
    /// Sync file of the running worker; kept until the worker exits.
    /// </summary>
    private string? processToNullOnExit;

    /// <summary>
    /// The worker serves the disk: once it exits there is nothing left to serve.
    /// </summary>
    private void OnProcessExited(object? sender, EventArgs e)
    {
        // Clears the sync path before disposing, since no worker is left to serve the disk.
        processToNullOnExit = null;
        Dispose();
    }
}
