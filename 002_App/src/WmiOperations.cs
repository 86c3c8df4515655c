/*
 * Drives a set of management-service methods over WMI: defining and destroying systems, adding,
 * modifying and removing resource settings, converting a disk and changing state, then waits for
 * any job these calls start. Most methods look up or build a settings object, write properties
 * into its late-bound object, serialize it as CIM or WMI DTD 2.0 text and pass that text to a
 * service method. The method's return code and job path go straight into RetryWithDelayAsync,
 * which either returns the code as is or polls the job through the optional callback. Several
 * methods first find a system by key and hand off to another method here, so chains such as
 * InvokeByKeyAsync → AttachByNumberAsync → ValidatePathAsync → ConfigureObjectAsync end in one
 * service call. The methods keep no state between calls; wrappers held with using are disposed
 * when the method ends, and returned objects belong to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;

[SupportedOSPlatform("windows")]
internal static partial class WmiOperations
{
    /// <summary>
    /// Adds one resource-settings entry to the system in connection. It finds the controller by key
    /// and index, takes the default settings for objectPath, links the entry to the controller and,
    /// when given, writes timeout and language. The code goes through RetryWithDelayAsync, so 0
    /// means done and other codes come back without being thrown. ValidatePathAsync uses language
    /// to carry the host disk's path.
    /// </summary>
    public static async Task<uint> ConfigureObjectAsync(
                WmiInstanceWrapper connection,
                string key,
                int index,
                int? timeout,
                string objectPath,
                string? language,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        // A missing controller throws here, before any settings object or service is fetched; the
        // message is built from index and key.
        using var controller = WmiDiskHelper.GetController(connection, key, index)
            ?? throw new MissingWmiObjectException($"{ResourceStrings.GetString(114861271)}{index}{ResourceStrings.GetString(114858810)}{key}{ResourceStrings.GetString(114908512)}");
        using var settings = WmiDiskHelper.GetDefaultResourceSettings(connection.Scope, objectPath);
        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        // Settings or service may come back null from the helpers; either case throws the same
        // exception type as a missing controller, so callers can catch one type.
        if (controller is null || settings is null || service is null)
        {
            throw new MissingWmiObjectException($"{ResourceStrings.GetString(114861271)}{index}{ResourceStrings.GetString(114858810)}{key}{ResourceStrings.GetString(114858764)}");
        }

        // The controller's full WMI path is written into the entry, so the request names that
        // controller.
        settings.LateBoundObject[ResourceStrings.GetString(114858772)] = controller.GetPath().Path;

        if (timeout.HasValue)
        {
            // The timeout is stored as a decimal string, e.g. 3 becomes "3"; when it is null the
            // template's value stays.
            settings.LateBoundObject[ResourceStrings.GetString(114858849)] = timeout.Value.ToString();
        }

        if (!string.IsNullOrWhiteSpace(language))
        {
            // The value goes in as a one-element array; null or whitespace-only input leaves the
            // template's value unchanged.
            settings.LateBoundObject[ResourceStrings.GetString(114861838)] = new[] { language };
        }

        // Property changes so far exist only in memory; the serialized text is what the service
        // receives, so any change made after this line would not be sent.
        var resourceSettings = new[] { settings.LateBoundObject.GetText(TextFormat.CimDtd20) };

        // job can be passed as the next argument because the call to AddResourceSettings is
        // evaluated first and fills the out variable.
        return await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Sends all given objects in one ModifyResourceSettings call, each serialized as CIM DTD 2.0
    /// text in input order; an empty array still makes the call. The code is returned, not thrown.
    /// </summary>
    public static async Task<uint> ExecuteBatchAsync(
                ManagementScope scope,
                ManagementBaseObject[] objects,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var service = WmiDiskHelper.GetManagementService(scope);

        return await RetryWithDelayAsync(service.ModifyResourceSettings(Array.ConvertAll(objects, obj => obj.GetText(TextFormat.CimDtd20)), out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Defines a new system through SetAndSaveAsync and then, if either value is given, changes its
    /// memory and processor settings in one ModifyResourceSettings call. The new system is
    /// returned, and the caller owns its disposal.
    /// </summary>
    public static async Task<WmiInstanceWrapper> QueryAndExecuteAsync(
                ManagementScope scope,
                string className,
                ConnectMode options,
                string? filter,
                long? minimumValue,
                int? maximumValue,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var service = WmiDiskHelper.GetManagementService(scope);

        // The system is created first; if a later step throws, this method does not remove the
        // system it has already defined.
        var system = await SetAndSaveAsync(service, className, options, filter, callback, cancellationToken).ConfigureAwait(false);

        var changes = new List<string>();

        using var settings = WmiDiskHelper.GetSystemSettings(system) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114863588));

        // minimumValue is written unchanged into three memory properties, e.g. 2048 sets all three
        // to 2048.
        if (minimumValue.HasValue)
        {
            using var memory = WmiDiskHelper.GetMemorySettings(settings) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114858069));
            memory.LateBoundObject[ResourceStrings.GetString(114931228)] = minimumValue;
            memory.LateBoundObject[ResourceStrings.GetString(114931298)] = minimumValue;
            memory.LateBoundObject[ResourceStrings.GetString(114931316)] = minimumValue;
            // The text is captured before the using block disposes the memory wrapper at the
            // closing brace.
            changes.Add(memory.LateBoundObject.GetText(TextFormat.CimDtd20));
        }

        if (maximumValue.HasValue)
        {
            using var processor = WmiDiskHelper.GetProcessorSettings(settings) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114858119));
            processor.LateBoundObject[ResourceStrings.GetString(114931228)] = maximumValue;
            processor.LateBoundObject[ResourceStrings.GetString(114931298)] = maximumValue;
            // The third processor property is fixed at 100000 whatever maximumValue is; only the
            // first two take the caller's value.
            processor.LateBoundObject[ResourceStrings.GetString(114931316)] = 100000;
            changes.Add(processor.LateBoundObject.GetText(TextFormat.CimDtd20));
        }

        // With neither value given, no modify call is made and the system is returned as defined.
        if (changes.Count > 0)
        {
            var result = await RetryWithDelayAsync(service.ModifyResourceSettings(changes.ToArray(), out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);

            // RetryWithDelayAsync turns a finished job into 0 and throws on a failed one, so a
            // non-zero value here is the service's direct return code, appended to the message.
            if (result != 0)
            {
                throw new Exception($"{ResourceStrings.GetString(114858230)}{result}");
            }
        }

        return system;
    }

    /// <summary>
    /// Converts a disk through the first WmiRecord instance's ConvertVirtualDisk. methodName is its
    /// first argument, and a freshly created DiskSettingData pointed at path is its second. Unlike
    /// most methods here, the settings are serialized as WMI DTD 2.0 rather than CIM DTD 2.0.
    /// </summary>
    public static async Task<uint> PutInstanceAsync(
                ManagementScope scope,
                string path,
                DiskSettingData.DiskType flags,
                DiskSettingData.DiskFormat context,
                string methodName,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        // Only the first instance from an unfiltered query is used; if none is found,
        // MissingWmiObjectException is thrown.
        using var service = WmiRecord.GetInstances(scope, (string?)null).OfType<WmiRecord>().FirstOrDefault()
            ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114859007));

        using var settings = DiskSettingData.CreateInstance();

        settings.SetPath(new ManagementPath(path));
        settings.Type = flags;
        settings.Format = context;
        // The parent path is cleared and all four size fields are zeroed, so only path, type and
        // format come from the caller.
        settings.ParentPath = null;
        settings.MaxInternalSize = 0;
        settings.BlockSize = 0;
        settings.LogicalSectorSize = 0;
        settings.PhysicalSectorSize = 0;

        return await RetryWithDelayAsync(service.ConvertVirtualDisk(methodName, settings.LateBoundObject.GetText(TextFormat.WmiDtd20), out var job), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Finds a system by name and forwards the rest to ConfigureObjectAsync in order: kind is the
    /// controller key, count the controller index, limit the timeout, prefix the object path and
    /// suffix the language value.
    /// </summary>
    public static async Task<uint> InvokeNamedAsync(
                ManagementScope scope,
                string name,
                string kind,
                int count,
                int? limit,
                string prefix,
                string? suffix,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, name)
            ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114930814) + name + ResourceStrings.GetString(114908512));

        // Awaiting here keeps system undisposed until the job wait has finished; the using ends
        // only when the method returns.
        return await ConfigureObjectAsync(system, kind, count, limit, prefix, suffix, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Follows the same add path as ConfigureObjectAsync, except that the entry links to the given
    /// settings object instead of a looked-up controller and no timeout is written. queryText
    /// selects the default settings template.
    /// </summary>
    public static async Task<uint> ExecuteQueryAsync(
                WmiInstanceWrapper connection,
                string queryText,
                WmiRecord2? settings,
                string? language,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var entity = WmiDiskHelper.GetDefaultSettings(connection.Scope, queryText);
        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        // A null settings argument is only detected after entity and service have been fetched;
        // all three cases throw a plain Exception with one message.
        if (settings is null || entity is null || service is null)
        {
            throw new Exception(ResourceStrings.GetString(114859822));
        }

        entity.LateBoundObject[ResourceStrings.GetString(114858772)] = settings.GetPath().Path;

        if (!string.IsNullOrWhiteSpace(language))
        {
            entity.LateBoundObject[ResourceStrings.GetString(114861838)] = new[] { language };
        }

        var resourceSettings = new[] { entity.LateBoundObject.GetText(TextFormat.CimDtd20) };

        return await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Adds a resource built from a copy of a default template, with one property set from a
    /// resource string, and returns the first settings object the service reports back. A non-zero
    /// code or a null result array throws, so a returned value means success.
    /// </summary>
    public static async Task<WmiRecord2> CloneObjectAsync(
                WmiInstanceWrapper connection,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var template = WmiDiskHelper.GetDefaultResourceSettings(connection.Scope, ResourceStrings.GetString(114925987));
        // The template is cloned so the change below is made on a copy. Both the template wrapper
        // and the clone are disposed at method end, while the returned object wraps a different
        // object from the service.
        using var clone = new WmiRecord2((ManagementBaseObject)template.LateBoundObject.Clone());

        clone.LateBoundObject[ResourceStrings.GetString(114863977)] = ResourceStrings.GetString(114858003);
        clone.CommitObject();

        var resourceSettings = new[] { clone.LateBoundObject.GetText(TextFormat.CimDtd20) };

        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        var result = await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out var resultingSettings), job, callback, cancellationToken).ConfigureAwait(false);

        if (result != 0)
        {
            throw new Exception($"{ResourceStrings.GetString(114858332)}{result}");
        }

        if (resultingSettings is null)
        {
            throw new Exception(ResourceStrings.GetString(114858105));
        }

        // Only the first entry of the returned array is wrapped; any others are ignored.
        return new WmiRecord2(resultingSettings[0]);
    }

    /// <summary>
    /// Waits for a service job when one was started; otherwise it passes the code through. Only
    /// errorCode 4096 together with a non-null path leads to waiting. Any other code, including 0,
    /// or a null path returns errorCode as is. After waiting it returns 0 or throws
    /// WmiOperationException, so a code that was waited on never comes back as 4096.
    /// </summary>
    public static async Task<uint> RetryWithDelayAsync(
                uint errorCode,
                ManagementPath? path,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        if (path is null || errorCode != 4096)
        {
            return errorCode;
        }

        using var job = new WmiObject3(path);

        // Reload runs once before the loop and again after each wait, so each state test follows a
        // reload.
        Validator.Reload(job.LateBoundObject);

        while ((JobState)job.State is JobState.Starting or JobState.Running)
        {
            // With a callback, this method adds no delay of its own and the callback sets the
            // polling pace, e.g. CreateJobPoller waits its interval. Without one, the job is
            // checked every 500 ms.
            if (callback is not null)
            {
                await callback(job, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                // Cancellation makes Task.Delay throw an OperationCanceledException, which ends
                // the wait; nothing here asks the job itself to stop.
                await Task.Delay(500, cancellationToken).ConfigureAwait(false);
            }

            Validator.Reload(job.LateBoundObject);
        }

        // The callback runs once more after the loop so it sees the final state, whether completed
        // or failed; a job that never entered the loop gets exactly one call.
        if (callback is not null)
        {
            await callback(job, cancellationToken).ConfigureAwait(false);
        }

        // Any state other than Completed after the loop throws an exception built from the job.
        if (job.State != (ushort)JobState.Completed)
        {
            throw new WmiOperationException(job);
        }

        return 0;
    }

    /// <summary>
    /// Finds a system by key and attaches a host disk to it. Through AttachByNumberAsync and
    /// ValidatePathAsync, flags becomes the host disk number and methodName the controller key,
    /// e.g. flags 2 looks up physical disk index 2.
    /// </summary>
    public static async Task<uint> InvokeByKeyAsync(
                ManagementScope scope,
                string key,
                string methodName,
                int count,
                int? limit,
                int flags,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, key)
            ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114930814) + key + ResourceStrings.GetString(114908512));

        return await AttachByNumberAsync(system, methodName, count, limit, flags, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Sends queryObject's current properties to ModifySystemSettings on its own scope's service,
    /// so changes made to queryObject beforehand are what gets applied.
    /// </summary>
    public static async Task<uint> GetInstanceByPathAsync(
                WmiRecord3 queryObject,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var service = WmiDiskHelper.GetManagementService(queryObject.Scope);

        return await RetryWithDelayAsync(service.ModifySystemSettings(queryObject.LateBoundObject.GetText(TextFormat.CimDtd20), out var job), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Finds a system by key and destroys it through GetPathAsync, which calls DestroySystem; a
    /// missing system throws a plain Exception rather than MissingWmiObjectException.
    /// </summary>
    public static async Task<uint> InvokeWithKeyAsync(
                ManagementScope scope,
                string key,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, key) ?? throw new Exception(ResourceStrings.GetString(114865371));

        return await GetPathAsync(system, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Defines a new system from a fresh settings instance and returns a wrapper for it. The result
    /// comes from DefineSystem's out value when present; otherwise it comes from a lookup by
    /// className, which must then find the new system. The returned wrapper is the caller's to
    /// dispose.
    /// </summary>
    public static async Task<WmiInstanceWrapper> SetAndSaveAsync(
                ManagementInstanceWrapper2 methodClass,
                string className,
                ConnectMode mode,
                string? displayName,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var settings = WmiRecord3.CreateInstance(methodClass.Scope);

        if (!string.IsNullOrWhiteSpace(displayName))
        {
            // This is set only for a non-blank displayName; otherwise the instance default stays.
            settings.LateBoundObject[ResourceStrings.GetString(114824028)] = displayName;
        }

        settings.LateBoundObject[ResourceStrings.GetString(114863977)] = className;
        // These two properties are written as the strings "2" and "4" for every system this method
        // defines.
        settings.LateBoundObject[ResourceStrings.GetString(114858496)] = "2";
        settings.LateBoundObject[ResourceStrings.GetString(114858605)] = "4";

        WmiDiskHelper.SetValue(settings.LateBoundObject, ResourceStrings.GetString(114858571), false);

        // Mode G1 leaves the property at its default. Any other mode writes the prefix string
        // followed by the mode's integer value, e.g. a mode with value 2 gives the prefix then
        // "2".
        if (mode != ConnectMode.G1)
        {
            settings.LateBoundObject[ResourceStrings.GetString(114858667)] = $"{ResourceStrings.GetString(114863583)}{(int)mode}";
        }

        settings.LateBoundObject[ResourceStrings.GetString(114858678)] = new[] { ResourceStrings.GetString(114858626) };

        // DefineSystem gets null as its first argument and an empty resource list, so the system
        // is defined from the settings text alone.
        var result = await RetryWithDelayAsync(methodClass.DefineSystem(null, Array.Empty<string>(), settings.LateBoundObject.GetText(TextFormat.CimDtd20), out var job, out var resultingSystem), job, callback, cancellationToken).ConfigureAwait(false);

        if (result != 0)
        {
            throw new Exception($"{ResourceStrings.GetString(114858734)}{result}");
        }

        if (resultingSystem is not null)
        {
            var system = new WmiInstanceWrapper(resultingSystem);

            // The name the service reports must match className exactly, including case (ordinal
            // comparison); a mismatch throws with the reported name, the expected name and the
            // system name.
            if (!system.ElementName.Equals(className, StringComparison.Ordinal))
            {
                throw new Exception($"{ResourceStrings.GetString(114858693)}{system.ElementName}{ResourceStrings.GetString(114858303)}{className}{ResourceStrings.GetString(114858242)}{system.Name}{ResourceStrings.GetString(114899351)}");
            }

            return system;
        }

        // When DefineSystem reports no system, the lookup by className decides the result, and a
        // failed lookup throws.
        return WmiDiskHelper.GetVirtualMachine(methodClass.Scope, className)
            ?? throw new MissingWmiObjectException(string.Concat(ResourceStrings.GetString(114930814), className, ResourceStrings.GetString(114858256)));
    }

    /// <summary>
    /// Removes the resource matching context.InstanceId, found by a query whose condition embeds
    /// the instance ID with one substring replaced. No match returns 0 without calling the service,
    /// so nothing to remove reads as success.
    /// </summary>
    public static async Task<uint> EnumerateAndRemoveAsync(
                WmiRecord2 context,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        var condition = string.Concat(ResourceStrings.GetString(114861006), context.InstanceId.Replace(ResourceStrings.GetString(114892828), ResourceStrings.GetString(114860591)), ResourceStrings.GetString(114860602));

        // Only the first matching entity is removed; any further matches are left in place.
        using var entity = ManagementEntity.GetInstances(context.Scope, condition).OfType<ManagementEntity>().FirstOrDefault();

        if (entity is null)
        {
            return 0;
        }

        using var service = WmiDiskHelper.GetManagementService(context.Scope);

        return await RetryWithDelayAsync(service.RemoveResourceSettings(new[] { entity.GetPath() }, out var job), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Defines a system through the service from GetSystemService rather than the management
    /// service used elsewhere, with path written into a fresh WmiClassWrapper and items as its
    /// resources. Null items passes null resources, while an empty array passes an empty one.
    /// Unlike SetAndSaveAsync, the code is returned rather than thrown.
    /// </summary>
    public static async Task<uint> ExecuteWithPathsAsync(
                ManagementScope scope,
                string path,
                WmiObjectWrapper9[]? items,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var systemSettings = WmiClassWrapper.CreateInstance(scope);

        systemSettings.LateBoundObject[ResourceStrings.GetString(114863977)] = path;

        var systemSettingsText = systemSettings.LateBoundObject.GetText(TextFormat.WmiDtd20);

        using var service = WmiDiskHelper.GetSystemService(scope);

        string[]? resourceSettings = null;

        if (items is not null)
        {
            resourceSettings = Array.ConvertAll(items, item => item.LateBoundObject.GetText(TextFormat.CimDtd20));
        }

        return await RetryWithDelayAsync(service.DefineSystem(null, resourceSettings, systemSettingsText, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Adds a default disk-settings entry to connection that links to settings and holds target's
    /// path as a one-element array.
    /// </summary>
    public static async Task<uint> UpdateAndExecuteAsync(
                WmiInstanceWrapper connection,
                WmiRecord2 settings,
                WmiInstance2 target,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var entity = WmiDiskHelper.GetDefaultDiskSettings(connection.Scope);

        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        entity.LateBoundObject[ResourceStrings.GetString(114858772)] = settings.GetPath().ToString();
        entity.LateBoundObject[ResourceStrings.GetString(114861838)] = new[] { target.GetPath().Path };
        entity.CommitObject();

        var resourceSettings = new[] { entity.LateBoundObject.GetText(TextFormat.CimDtd20) };

        return await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Finds a system by key and forwards to AttachWithPathsAsync, so limit is always written as
    /// the timeout, methodName becomes the controller key and count its index.
    /// </summary>
    public static async Task<uint> InvokeTargetAsync(
                ManagementScope scope,
                string key,
                string methodName,
                int count,
                int limit,
                string prefix,
                string? suffix,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, key)
            ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114930814) + key + ResourceStrings.GetString(114908512));

        return await AttachWithPathsAsync(system, methodName, count, limit, prefix, suffix, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Adds a resource cloned from the first template of a filtered query, with one property set
    /// from a resource string and another holding a new GUID, and returns the settings object the
    /// service reports.
    /// </summary>
    public static async Task<ManagementObjectWrapper13> CreateInstanceAsync(
                WmiInstanceWrapper connection,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        var templates = ManagementObjectWrapper13.GetInstances(connection.Scope, ResourceStrings.GetString(114861869));

        // First() throws InvalidOperationException when the query returns no template.
        using var template = templates.OfType<ManagementObjectWrapper13>().First();
        using var clone = new ManagementObjectWrapper13((ManagementBaseObject)template.LateBoundObject.Clone());

        clone.LateBoundObject[ResourceStrings.GetString(114863977)] = ResourceStrings.GetString(114858444);
        // A new GUID is made on every call, formatted with a format string from the resource table
        // and stored as a one-element array.
        clone.LateBoundObject[ResourceStrings.GetString(114858460)] = new[] { Guid.NewGuid().ToString(ResourceStrings.GetString(114858043)) };
        clone.CommitObject();

        var resourceSettings = new[] { clone.LateBoundObject.GetText(TextFormat.CimDtd20) };

        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        var result = await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out var resultingSettings), job, callback, cancellationToken).ConfigureAwait(false);

        if (result != 0)
        {
            throw new Exception($"{ResourceStrings.GetString(114858332)}{result}");
        }

        if (resultingSettings is null)
        {
            throw new Exception(ResourceStrings.GetString(114858035));
        }

        return new ManagementObjectWrapper13(resultingSettings[0]);
    }

    /// <summary>
    /// Adds a resource cloned from a template and linked to path and to settings. It is sent to the
    /// connection's system-settings object rather than to the connection itself, serialized as WMI
    /// DTD 2.0.
    /// </summary>
    public static async Task<uint> CloneAndRunAsync(
                WmiInstanceWrapper connection,
                ManagementPath path,
                ManagementWrapper4 settings,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var template = WmiObjectWrapper9.GetInstances(connection.Scope, ResourceStrings.GetString(114861869)).OfType<WmiObjectWrapper9>().First();
        using var clone = new WmiObjectWrapper9((ManagementBaseObject)template.LateBoundObject.Clone());

        clone.LateBoundObject[ResourceStrings.GetString(114858772)] = path.Path;
        clone.LateBoundObject[ResourceStrings.GetString(114861838)] = new[] { settings.GetPath().Path };

        using var service = WmiDiskHelper.GetManagementService(connection.Scope);
        // A connection without system settings throws before the service call.
        using var systemSettings = WmiDiskHelper.GetSystemSettings(connection) ?? throw new MissingWmiObjectException(ResourceStrings.GetString(114863588));

        return await RetryWithDelayAsync(service.AddResourceSettings(systemSettings.GetPath(), new[] { clone.LateBoundObject.GetText(TextFormat.WmiDtd20) }, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Attaches the host's physical disk at index to the controller given by name and count. The
    /// disk's WMI path becomes ConfigureObjectAsync's language value and a fixed resource string
    /// its object path, e.g. index 1, name K and count 0 take disk 1 and controller K number 0.
    /// </summary>
    public static async Task<uint> ValidatePathAsync(
                WmiInstanceWrapper connection,
                int index,
                string name,
                int count,
                int? limit,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        // A missing host disk throws DriveNotFoundException, not MissingWmiObjectException, so
        // callers that catch only the latter will not see it.
        using var disk = WmiDiskHelper.GetPhysicalDisk(connection.Scope, index)
            ?? throw new DriveNotFoundException($"{ResourceStrings.GetString(114858871)}{index}{ResourceStrings.GetString(114858927)}");

        return await ConfigureObjectAsync(connection, name, count, limit, ResourceStrings.GetString(114927892), disk.GetPath().Path, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Destroys the system in connection through DestroySystem and waits for the job; the
    /// connection wrapper stays owned by the caller.
    /// </summary>
    public static async Task<uint> GetPathAsync(
                WmiInstanceWrapper connection,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        return await RetryWithDelayAsync(service.DestroySystem(connection.GetPath(), out var job), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Takes the same steps as CreateInstanceAsync with a different template type and no GUID, and
    /// returns the settings object the service reports.
    /// </summary>
    public static async Task<WmiObjectWrapper17> CreateObjectAsync(
                WmiInstanceWrapper connection,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        var templates = WmiObjectWrapper17.GetInstances(connection.Scope, ResourceStrings.GetString(114861869));

        using var template = templates.OfType<WmiObjectWrapper17>().First();
        using var clone = new WmiObjectWrapper17((ManagementBaseObject)template.LateBoundObject.Clone());

        clone.LateBoundObject[ResourceStrings.GetString(114863977)] = ResourceStrings.GetString(114858313);
        clone.CommitObject();

        var resourceSettings = new[] { clone.LateBoundObject.GetText(TextFormat.CimDtd20) };

        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        var result = await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out var resultingSettings), job, callback, cancellationToken).ConfigureAwait(false);

        if (result != 0)
        {
            throw new Exception($"{ResourceStrings.GetString(114858332)}{result}");
        }

        if (resultingSettings is null)
        {
            throw new Exception(ResourceStrings.GetString(114858387));
        }

        return new WmiObjectWrapper17(resultingSettings[0]);
    }

    /// <summary>
    /// Adds an entry linked to one child of a controller. The controller is found by name and
    /// index, and its child number count by GetChildResource. queryText chooses the template, and
    /// filter, if not blank, is stored as a one-element array.
    /// </summary>
    public static async Task<uint> ExecuteSequenceAsync(
                WmiInstanceWrapper connection,
                string name,
                int index,
                int count,
                string queryText,
                string? filter,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var controller = WmiDiskHelper.GetController(connection, name, index)
            ?? throw new Exception(ResourceStrings.GetString(114860341) + name + ResourceStrings.GetString(114908512));
        using var drive = WmiDiskHelper.GetChildResource(controller, count);
        using var entity = WmiDiskHelper.GetDefaultSettings(connection.Scope, queryText);
        using var service = WmiDiskHelper.GetManagementService(connection.Scope);

        // A missing controller has already thrown; a missing child, template or service throws a
        // plain Exception.
        if (drive is null || entity is null || service is null)
        {
            throw new Exception(ResourceStrings.GetString(114859822));
        }

        entity.LateBoundObject[ResourceStrings.GetString(114858772)] = drive.GetPath().Path;

        if (!string.IsNullOrWhiteSpace(filter))
        {
            entity.LateBoundObject[ResourceStrings.GetString(114861838)] = new[] { filter };
        }

        var resourceSettings = new[] { entity.LateBoundObject.GetText(TextFormat.CimDtd20) };

        return await RetryWithDelayAsync(service.AddResourceSettings(connection.GetPath(), resourceSettings, out var job, out _), job, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Finds a system by key and adds a resource through CloneObjectAsync, then discards the
    /// returned settings object. It returns 0 because CloneObjectAsync throws on any failure.
    /// </summary>
    public static async Task<uint> RunAsync(
                ManagementScope scope,
                string key,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, key) ?? throw new Exception(ResourceStrings.GetString(114865371));

        await CloneObjectAsync(system, callback, cancellationToken).ConfigureAwait(false);

        return 0;
    }

    /// <summary>
    /// Finds a system by key and requests the state in options through ApplyProviderAsync,
    /// returning its code.
    /// </summary>
    public static async Task<uint> ExecuteMethodAsync(
                ManagementScope scope,
                string key,
                ProviderType2 options,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
    {
        using var system = WmiDiskHelper.GetVirtualMachine(scope, key) ?? throw new Exception(ResourceStrings.GetString(114865371));

        return await ApplyProviderAsync(system, options, callback, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Attaches the host's physical disk diskNumber, like ValidatePathAsync with the disk number
    /// given last.
    /// </summary>
    public static Task<uint> AttachByNumberAsync(
                WmiInstanceWrapper connection,
                string name,
                int count,
                int? limit,
                int diskNumber,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
        => ValidatePathAsync(connection, diskNumber, name, count, limit, callback, cancellationToken);

    /// <summary>
    /// ConfigureObjectAsync with the timeout always given.
    /// </summary>
    public static Task<uint> AttachWithPathsAsync(
                WmiInstanceWrapper connection,
                string key,
                int index,
                int limit,
                string objectPath,
                string? language,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
        => ConfigureObjectAsync(connection, key, index, limit, objectPath, language, callback, cancellationToken);

    /// <summary>
    /// Asks the system to change to the given state and waits for the job.
    /// </summary>
    public static async Task<uint> ApplyProviderAsync(
                WmiInstanceWrapper connection,
                ProviderType2 state,
                Func<WmiObject3, CancellationToken, Task>? callback,
                CancellationToken cancellationToken)
        => await RetryWithDelayAsync(connection.RequestStateChange((ushort)state, out var job), job, callback, cancellationToken).ConfigureAwait(false);

    /// <summary>
    /// Progress callback for the job waits: hands each job to the action and then waits the
    /// interval in milliseconds, which sets the polling pace.
    /// </summary>
    public static Func<WmiObject3, CancellationToken, Task> CreateJobPoller(Action<WmiObject3> action, int interval)
        => async (job, cancellationToken) =>
        {
            // The action runs synchronously on each poll, before the wait; an exception from it
            // ends RetryWithDelayAsync's wait with that exception.
            action(job);
            // The delay also runs on the final call made after the job leaves the running states,
            // so the awaiting method returns one interval after the last action, e.g. 1000 ms
            // later with interval 1000.
            await Task.Delay(interval, cancellationToken).ConfigureAwait(false);
        };
}
