/*
 * Launches a second copy of the current executable as a background helper that serves the disk,
 * and ties this service's lifetime to that helper. The constructor rebuilds the command line from
 * the host arguments plus options taken from its parameters. It starts the child with stderr
 * always captured, then polls until a path named after a random signature appears. On success the
 * helper keeps running, DevicePath points at that path, and the helper's exit disposes the
 * service. If the helper exits first, its captured stderr goes into the thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Native;

internal sealed partial class DevioProcessService : DevioNoneService
{
    /// <summary>
    /// Starts a helper copy of the running program for the image. Returns once a path named after a
    /// random signature exists; throws if the helper exits first. The helper is disposed only when
    /// startup fails.
    /// </summary>
    public DevioProcessService(
        string imagepath,
        long disksize,
        DevioServiceFactory.VirtualDiskAccess readonlydisk,
        DevioServiceFactory.ProviderType? psonly,
        bool sparsemem,
        bool stdout,
        DeviceFlags flags,
        Guid? device_guid,
        bool nowrap)
        : base(imagepath, disksize, readonlydisk)
    {
        DiskSize = disksize;
        // The random value becomes both the --magic argument and the name of the path polled
        // below, so each helper is matched to its own lock path.
        var disk_signature = Random.Shared.NextInt64().ToString();
        var commandLine = NativeFileIO.GetProcessCommandLineAsArgumentArray();
        var runtimeArgs = Environment.GetCommandLineArgs();
        // Keeps only the arguments that come before the program's own, skipping the executable: a
        // 5-entry raw command line with 3 runtime arguments takes entries 1 and 2.
        var hostArgs = commandLine.Skip(1).Take(commandLine.Length - runtimeArgs.Length);
        var parameters = new List<string>(hostArgs);
        parameters.Add(nowrap ? "--nowrap" : "--no-memory-locking");
        parameters.Add("--magic=" + disk_signature);
        if (psonly != null)
            parameters.Add($"-T{psonly.Value}");
        if (readonlydisk == DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal)
            parameters.Add("-r");
        else
            parameters.Add("--background");
        if (sparsemem)
            parameters.Add("--sparsemem");
        if (!string.IsNullOrWhiteSpace(imagepath))
            parameters.Add("--fake=" + imagepath);
        if (device_guid != null)
            parameters.Add($"--vhd-geometry={device_guid.Value}");
        // A nonzero console window handle forces --stdout. Output is then redirected only when
        // stdout was requested and no console window exists.
        bool hasConsoleWindow = (nuint)AppEnvironment.GetConsoleWindow() > 0;
        if (hasConsoleWindow)
            stdout = true;
        if (stdout)
            parameters.Add("--stdout");
        for (int i = 0; i < parameters.Count; i++)
        {
            // Wraps arguments that contain spaces in double quotes so the joined Arguments string
            // keeps each one as a single token. For example, --fake=C:\My Images\a.vhd becomes one
            // quoted token. Arguments that already contain a quote are left unchanged.
            if (parameters[i].Contains(' ') && !parameters[i].Contains('\u0022'))
                parameters[i] = '\u0022' + parameters[i] + '\u0022';
        }
        var process = new Process() { EnableRaisingEvents = true };
        try
        {
            process.StartInfo.FileName = Environment.ProcessPath;
            process.StartInfo.Arguments = string.Join(' ', parameters);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            if (stdout && !hasConsoleWindow)
                process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            var processOutput = new StringBuilder();
            System.Diagnostics.Trace.WriteLine(FormattableString.Invariant($"Starting process {process.StartInfo.FileName} {process.StartInfo.Arguments}"));
            process.Start();
            if (stdout && !hasConsoleWindow)
            {
                process.OutputDataReceived += (object sender, DataReceivedEventArgs e) =>
                {
                    if (!string.IsNullOrWhiteSpace(e.Data))
                    {
                        System.Diagnostics.Trace.WriteLine(e.Data);
                    }
                };
            }
            process.ErrorDataReceived += (sender, e) =>
            {
                if (!string.IsNullOrWhiteSpace(e.Data))
                {
                    // ErrorDataReceived runs on a thread-pool thread, so the buffer is locked here
                    // and locked again when it is read for the failure message.
                    lock (processOutput)
                    {
                        processOutput.AppendLine(e.Data);
                    }
                }
            };
            if (stdout && !hasConsoleWindow)
            {
                process.BeginOutputReadLine();
            }
            process.BeginErrorReadLine();
            var lockfile = "\\\\?\\" + disk_signature;
            var waitmsg = FormattableString.Invariant($"ImDisk PID {process.Id} startup timeout limit reached.");
            // Loops until the lock path exists. Each pass waits up to 1200 ms and leaves early if
            // the helper exits, which the HasExited check below then reports.
            while (!System.IO.File.Exists(lockfile))
            {
                System.Diagnostics.Trace.WriteLine(waitmsg);
                if (process.WaitForExit(1200))
                    break;
            }
            process.Exited += Process_Exited;
            if (process.HasExited)
            {
                // Pauses 400 ms so stderr lines still being delivered can reach processOutput
                // before it is formatted into the message.
                Thread.Sleep(400);
                string message;
                lock (processOutput)
                {
                    message = FormattableString.Invariant($"Devio process did not start. Exit code 0x{process.ExitCode:X} output {processOutput}");
                }
                System.Diagnostics.Trace.WriteLine(message);
                throw new InvalidOperationException(message);
            }
            System.Diagnostics.Trace.WriteLine(FormattableString.Invariant($"Process {process.Id} started"));
            Offset = NativeStruct.GetOffsetByFileExt(imagepath);
            AdditionalFlags = flags;
            DevicePath = lockfile;
        }
        catch
        {
            // The process is disposed only on failure. After success it stays alive with its
            // Exited subscription, which disposes this service.
            process?.Dispose();
            throw;
        }
    }

    /// <summary>
    /// The helper serves the disk: once it exits there is nothing left to serve.
    /// </summary>
    private void Process_Exited(object sender, EventArgs e) => Dispose();
}
