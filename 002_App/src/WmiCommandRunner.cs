/*
 * Turns command-style argument lists into ordered sequences of asynchronous WMI calls against one
 * management scope. Each public method throws if the list is empty, then looks up or creates an
 * instance and passes the same handler and cancellation token to every WmiOperations call.
 * RunPipelineAsync does the most work: it creates, configures and optionally attaches something,
 * printing progress after each step. Every method returns 0 when it reaches the end, and failures
 * surface as exceptions. DiscFileRecord separately bundles disk file-system references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Stores the six constructor arguments as passed, without validation. Record equality compares
/// every field, including these private ones.
/// </summary>
internal sealed record DiscFileRecord
{
    private readonly DiscUtils.FileSystemInfo fileInfo;
    private readonly string path;
    private readonly Stream stream;
    private readonly DiscUtils.DiscFileSystem fileSystem;
    private readonly IReadOnlyCollection<FileEntry> entries;
    private readonly IReadOnlyCollection<LookupKey> keys;

    public DiscFileRecord(DiscUtils.FileSystemInfo fileInfo,
                          string path,
                          Stream stream,
                          DiscUtils.DiscFileSystem fileSystem,
                          IReadOnlyCollection<FileEntry> entries,
                          IReadOnlyCollection<LookupKey> keys)
    {
        this.fileInfo = fileInfo;
        this.path = path;
        this.stream = stream;
        this.fileSystem = fileSystem;
        this.entries = entries;
        this.keys = keys;
    }
}

[SupportedOSPlatform("windows")]
internal static class WmiCommandRunner
{
    /// <summary>
    /// Removes the first argument from the caller's list, so the caller sees the list shortened.
    /// For ["vm1","3","1024","2"], name is "vm1", target is "3", size is 1024 and count is 2.
    /// </summary>
    public static async Task<uint> RunPipelineAsync(List<string> arguments,
                                                    ManagementScope scope,
                                                    Func<WmiObject3, CancellationToken, Task> handler,
                                                    CancellationToken token)
    {
        if (arguments.Count == 0)
        {
            throw new Exception(ResourceStrings.tds(114865383));
        }

        var name = arguments[0];
        arguments.RemoveAt(0);

        var target = arguments.ElementAtOrDefault(0);

        // long.Parse and int.Parse throw on non-numeric text. Size is read only when at least two
        // arguments remain after the name, and count only when three remain.
        long? size = arguments.Count > 1 ? long.Parse(arguments[1]) : null;
        int? count = arguments.Count > 2 ? int.Parse(arguments[2]) : null;

        // These using declarations dispose wrapper, managementObject and instance in reverse order
        // when the method exits, including when it throws.
        using var instance = await WmiOperations.QueryAndExecuteAsync(scope, name, ConnectMode.G1, (string)null, size, count, handler, token).ConfigureAwait(false);

        Console.WriteLine($"{ResourceStrings.tds(114862947)}{instance.ElementName}{ResourceStrings.tds(114862914)}{instance.Name}{ResourceStrings.tds(114899216)}");

        using var managementObject = await WmiOperations.CreateInstanceAsync(instance, handler, token).ConfigureAwait(false);

        Console.WriteLine(string.Concat(ResourceStrings.tds(114862932), managementObject.acij, ResourceStrings.tds(114899216)));

        using var wrapper = await WmiOperations.CreateObjectAsync(instance, handler, token).ConfigureAwait(false);

        Console.WriteLine(string.Concat(ResourceStrings.tds(114863001), wrapper.acup, ResourceStrings.tds(114899216)));

        // This configuration call runs whatever the target is, even when no target was given.
        await WmiOperations.ConfigureObjectAsync(instance, ResourceStrings.tds(114926115), 1, (int?)0, ResourceStrings.tds(114931125), (string)null, handler, token).ConfigureAwait(false);

        Console.WriteLine(ResourceStrings.tds(114863055));

        // A numeric target always takes precedence, so a file literally named "5" is treated as
        // the number 5. A null target fails TryParse and matches neither branch, so only the
        // earlier steps run.
        if (int.TryParse(target, out var number))
        {
            await WmiOperations.AttachByNumberAsync(instance, ResourceStrings.tds(114926115), 0, (int?)0, number, handler, token).ConfigureAwait(false);

            Console.WriteLine(string.Concat(ResourceStrings.tds(114862649), target, ResourceStrings.tds(114862620)));
        }
        else if (target != null)
        {
            // A relative path is resolved against the process's current directory before it is
            // passed on.
            target = Path.GetFullPath(target);

            await WmiOperations.ConfigureObjectAsync(instance, ResourceStrings.tds(114926115), 0, (int?)0, ResourceStrings.tds(114918374), (string)null, handler, token).ConfigureAwait(false);

            Console.WriteLine(ResourceStrings.tds(114862694));

            await WmiOperations.AttachWithPathsAsync(instance, ResourceStrings.tds(114926115), 0, 0, ResourceStrings.tds(114927936), target, handler, token).ConfigureAwait(false);

            Console.WriteLine(string.Concat(ResourceStrings.tds(114862660), target, ResourceStrings.tds(114862620)));
        }

        return 0;
    }

    /// <summary>
    /// Only the first argument is read, and any extra arguments are ignored.
    /// </summary>
    public static async Task<uint> ConnectAsync(List<string> arguments,
                                                ManagementScope scope,
                                                Func<WmiObject3, CancellationToken, Task> handler,
                                                CancellationToken token)
    {
        if (arguments.Count == 0)
        {
            throw new Exception(ResourceStrings.tds(114865383));
        }

        // A null lookup result becomes an exception, so CreateObjectAsync never receives null.
        using var instance = WmiDiskHelper.GetVirtualMachine(scope, arguments[0])
            ?? throw new Exception(ResourceStrings.tds(114865371));

        await WmiOperations.CreateObjectAsync(instance, handler, token).ConfigureAwait(false);

        return 0;
    }

    /// <summary>
    /// Unlike the other commands, this does not look up a virtual machine. It passes a one-element
    /// array, built from a lookup on the name plus a fixed suffix, to ExecuteWithPathsAsync. The
    /// argument list is not modified.
    /// </summary>
    public static async Task<uint> CountAsync(List<string> arguments,
                                              ManagementScope scope,
                                              Func<WmiObject3, CancellationToken, Task> handler,
                                              CancellationToken token)
    {
        if (arguments.Count == 0)
        {
            throw new Exception(ResourceStrings.tds(114862908));
        }

        var name = arguments[0];

        var objects = new WmiObjectWrapper9[] { WmiDiskHelper.ahjn(scope, name + ResourceStrings.tds(114862879)) };

        await WmiOperations.ExecuteWithPathsAsync(scope, name, objects, handler, token).ConfigureAwait(false);

        return 0;
    }

    /// <summary>
    /// Same lookup and null check as ConnectAsync, but it calls CreateInstanceAsync instead of
    /// CreateObjectAsync.
    /// </summary>
    public static async Task<uint> ProbeAsync(List<string> arguments,
                                              ManagementScope scope,
                                              Func<WmiObject3, CancellationToken, Task> handler,
                                              CancellationToken token)
    {
        if (arguments.Count == 0)
        {
            throw new Exception(ResourceStrings.tds(114865383));
        }

        using var instance = WmiDiskHelper.GetVirtualMachine(scope, arguments[0])
            ?? throw new Exception(ResourceStrings.tds(114865371));

        await WmiOperations.CreateInstanceAsync(instance, handler, token).ConfigureAwait(false);

        return 0;
    }
}
