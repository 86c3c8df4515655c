/*
 * Manages a mounted volume through WMI. PrepareVolumeAsync queries a volume instance, changes its
 * system, processor, memory and related settings, commits them in batches, and then creates and
 * attaches supporting objects. ShutdownVolumeAsync tears the volume down in up to three separate
 * steps, each with its own error report, then drops the session entry and refreshes the owner's
 * list. ChkdskRetryAsync checks a named volume and repeats the check while it reports 1. Volume,
 * Table and DevicePath are state shared across these calls, and ShutdownVolumeAsync works on the
 * Volume that PrepareVolumeAsync assigns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.IO;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;
using LTRData.Extensions.Native;
using Microsoft.Win32.SafeHandles;
using System.Numerics;
using System.Text.Json;
using System.Windows.Threading;
using System.Management;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window
    {
        private sealed partial class MountContext
        {
            /// <summary>
            /// Each teardown step has its own try, so a failing step is traced and shown to the
            /// user and the later steps still run. Step exceptions are never rethrown, but the
            /// session removal, the list refresh and the callback are not wrapped, so their
            /// exceptions reach the caller.
            /// </summary>
            internal async Task ShutdownVolumeAsync()
            {
                // Exchange stores 1 and returns the previous value atomically. Only a caller that
                // finds Attempts at a value other than 1 goes on, so a repeated or concurrent call
                // returns at once without touching the volume.
                if (Interlocked.Exchange(ref Attempts, 1) == 1)
                {
                    return;
                }

                // Volume is disposed when this block ends, after every teardown step and the
                // session removal.
                using (Volume)
                {
                    try
                    {
                        // This call sits inside the first try, so if it throws, the first step is
                        // skipped and reported exactly like a failure of that step.
                        Validator.Reload(Volume.abzu);

                        // This first step is skipped when EnabledState is 3. The second step below always
                        // runs.
                        if (Volume.EnabledState != 3)
                        {
                            Trace.WriteLine(ResourceStrings.tds(114930717) + ServiceName + ResourceStrings.tds(114912753));

                            // The token cancels after 10 seconds and is passed to the call, and
                            // whatever the call throws ends in the catch below.
                            using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                            {
                                uint result = await WmiOperations.ApplyProviderAsync(Volume, ProviderType2.NTFS, (Func<WmiObject3, CancellationToken, Task>)null, cancellation.Token).ConfigureAwait(false);
                                // A non-zero return code is only traced, and the message box path
                                // is reached only through exceptions.
                                if (result != 0)
                                {
                                    Trace.WriteLine(ResourceStrings.tds(114930717) + ServiceName + ResourceStrings.tds(114889927) + result.ToString(ResourceStrings.tds(114887481)) + ResourceStrings.tds(114899216));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var failure = new MountFailureContext();
                        failure.errorClosure = this;
                        failure.path = ResourceStrings.tds(114930814) + ServiceName + ResourceStrings.tds(114930758) +
                             ex.JoinMessages();

                        Trace.WriteLine(failure.path);
                        // Dispatcher.Invoke runs zev synchronously on the owner's UI thread, so
                        // this method waits until that callback returns before starting the next
                        // step.
                        Owner.Dispatcher.Invoke<MessageBoxResult>(failure.zev);
                    }

                    try
                    {
                        Trace.WriteLine(ResourceStrings.tds(114930838) + ServiceName + ResourceStrings.tds(114912753));

                        // This step is given 40 seconds, four times the bound of the first step.
                        using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(40)))
                        {
                            uint result = await WmiOperations.GetPathAsync(Volume, (Func<WmiObject3, CancellationToken, Task>)null, cancellation.Token).ConfigureAwait(false);
                            if (result != 0)
                            {
                                Trace.WriteLine(ResourceStrings.tds(114930838) + ServiceName + ResourceStrings.tds(114889927) + result.ToString(ResourceStrings.tds(114887481)) + ResourceStrings.tds(114899216));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch reports in the same way as the first one, with a different
                        // message and callback zoj.
                        var failure = new PathErrorClosure2();
                        failure.errorClosure = this;
                        failure.path = ResourceStrings.tds(114930814) + ServiceName + ResourceStrings.tds(114930935) +
                             ex.JoinMessages();
                        Trace.WriteLine(failure.path);
                        Owner.Dispatcher.Invoke<MessageBoxResult>(failure.zoj);
                    }

                    // TargetPath is optional, and when it is null there is no file to remove.
                    if (TargetPath is not null)
                    {
                        try
                        {
                            Trace.WriteLine(ResourceStrings.tds(114928409) + ServiceName + ResourceStrings.tds(114912753));
                            File.Delete(TargetPath);
                        }
                        catch (Exception ex)
                        {
                            // The message names TargetPath instead of ServiceName, and the report
                            // goes through zxz on the UI thread.
                            var failure = new FileDeleteFailureContext();
                            failure.errorClosure = this;
                            failure.path = ResourceStrings.tds(114928499) + TargetPath + ResourceStrings.tds(114930935) +
                                 ex.JoinMessages();
                            Trace.WriteLine(failure.path);
                            Owner.Dispatcher.Invoke<MessageBoxResult>(failure.zxz);
                        }
                    }

                    // This runs even when the steps above failed, because every catch swallows its
                    // exception. TryRemove tolerates a key that is already absent. The name is
                    // read before the using block disposes the volume.
                    DeviceContext.Sessions.TryRemove(new Guid(Volume.Name), out _);
                }

                // By this point the volume is already disposed, so the refresh and the callback
                // run after teardown has finished.
                Trace.WriteLine(ResourceStrings.tds(114930814) + ServiceName + ResourceStrings.tds(114928464));

                // SignalListRefresh runs before Callback, and Callback may be null, in which case
                // it is skipped.
                Owner.SignalListRefresh();
                Callback?.Invoke();
            }

            /// <summary>
            /// Returns the name with the last check result, or with the exception's HResult if a
            /// check throws. At most six checks are made, and the loop stops at the first result
            /// other than 1. For example, results 1, 1, 0 make three calls and return 0, while six
            /// results of 1 return 1.
            /// </summary>
            internal async Task<(string, int)> ChkdskRetryAsync(string name)
            {
                Trace.WriteLine(ResourceStrings.tds(114929732) + name);
                Token.ThrowIfCancellationRequested();

                try
                {
                    int result = 0;

                    for (int attempt = 0; attempt < 6; attempt++)
                    {
                        Token.ThrowIfCancellationRequested();

                        // The Token is not passed here, so cancellation is only seen between
                        // attempts and a check already running is not interrupted.
                        result = await NativeFileIO.ChkdskAsync(name, true);
                        if (result != 1)
                        {
                            break;
                        }
                    }

                    return (name, result);
                }
                catch (Exception ex) when (!Token.IsCancellationRequested)
                {
                    string text = ex.JoinMessages();
                    DiskMountTasks.WriteLog(ResourceStrings.tds(114929828) + name + ResourceStrings.tds(114895999) + text);
                    // The message box is modal and blocks this method until it is dismissed, and
                    // then ex.HResult is returned in place of a check result.
                    System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)Reporter, text, ResourceStrings.tds(114895891), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return (name, ex.HResult);
                }
            }

            /// <summary>
            /// Each required lookup that gives null throws and aborts all later steps, leaving
            /// Volume and Table as far as they had been assigned.
            /// </summary>
            internal async Task PrepareVolumeAsync()
            {
                WmiInstanceWrapper result = await WmiOperations.QueryAndExecuteAsync(Scope, ServiceName, ImageFile, (string)null, Offset, Index, Handler, Token).ConfigureAwait(continueOnCapturedContext: false);
                // Volume is assigned before the lookups that can throw, so it stays set even when
                // a later step fails.
                Volume = result ?? throw new InvalidOperationException(ResourceStrings.tds(114929795));
                Table = WmiDiskHelper.GetSystemSettings(Volume) ?? throw new MissingWmiObjectException(ResourceStrings.tds(114929914));
                // These three values are changed on Table before Table is passed to
                // GetInstanceByPathAsync, and the component lookups below then read from Table.
                Table.actr = false;
                Table.actz = WmiRecord3.CheckpointMode.Disable;
                Table.acuc = false;

                await WmiOperations.GetInstanceByPathAsync(Table, Handler, Token).ConfigureAwait(continueOnCapturedContext: false);

                WmiObjectWrapper adapter = WmiDiskHelper.GetProcessorSettings(Table) ?? throw new MissingWmiObjectException(ResourceStrings.tds(114931490));
                // Unlike its neighbours, the result of ahka may be null. It is then neither
                // written nor added to the batch.
                WmiServiceInstance instance = WmiDiskHelper.ahka(Table);
                WmiInstance4 processor = WmiDiskHelper.ahkc(Table) ?? throw new MissingWmiObjectException(ResourceStrings.tds(114931566));
                ManagedClass managed = WmiDiskHelper.ahkb(Table) ?? throw new MissingWmiObjectException(ResourceStrings.tds(114931621));
                ManagementObjectWrapper15 memory = WmiDiskHelper.GetMemorySettings(Table) ?? throw new MissingWmiObjectException(ResourceStrings.tds(114931698));
                // The next three values come from Offset, the last one as 100 times Offset. With
                // an Offset of 512 they are 512, 512 and 51200, and 100L makes the product a long.
                memory.LateBoundObject[ResourceStrings.tds(114931249)] = true;
                memory.LateBoundObject[ResourceStrings.tds(114931228)] = Offset;
                memory.LateBoundObject[ResourceStrings.tds(114931298)] = Offset;
                memory.LateBoundObject[ResourceStrings.tds(114931316)] = 100L * Offset;
                if (Host.ExposesVirtualization())
                {
                    adapter.LateBoundObject[ResourceStrings.tds(114931264)] = true;
                }
                // All four conditions must hold: an x64 process, CET support on the host CPU, a
                // non-null OperatingSystems list, and at least one entry for which zir is true.
                // Any stops at the first match.
                if (RuntimeInformation.ProcessArchitecture == Architecture.X64 && NativeStruct.HostCpuSupportsCet && Host.Configuration.OperatingSystems is { } machines && machines.Any(PredicateCache.Instance.zir))
                {
                    adapter.LateBoundObject[ResourceStrings.tds(114931365)] = true;
                }
                // The same key is set to 2 on both component objects when components are enabled
                // and to 3 when they are not.
                if (Host.AreComponentsEnabled())
                {
                    if (instance is { })
                    {
                        instance.LateBoundObject[ResourceStrings.tds(114931330)] = 2;
                    }
                    processor.LateBoundObject[ResourceStrings.tds(114931330)] = 2;
                }
                else
                {
                    if (instance is { })
                    {
                        instance.LateBoundObject[ResourceStrings.tds(114931330)] = 3;
                    }
                    processor.LateBoundObject[ResourceStrings.tds(114931330)] = 3;
                }
                // The mapping on managed runs the other way: 3 when GetComponentSetting has a
                // value and 2 when it is null.
                if (Host.GetComponentSetting().HasValue)
                {
                    managed.LateBoundObject[ResourceStrings.tds(114931330)] = 3;
                }
                else
                {
                    managed.LateBoundObject[ResourceStrings.tds(114931330)] = 2;
                }
                // The four required objects and the optional instance are committed together in
                // one batch, after all their values are set.
                List<ManagementBaseObject> list = new List<ManagementBaseObject>
                {
                    adapter.LateBoundObject,
                    processor.LateBoundObject,
                    managed.LateBoundObject,
                    memory.LateBoundObject
                };
                if (instance is { })
                {
                    list.Add(instance.LateBoundObject);
                }

                await WmiOperations.ExecuteBatchAsync(Scope, list.ToArray(), Handler, Token).ConfigureAwait(false);

                if (Host.ConnectsSerialPort())
                {
                    // DevicePath is built from Label and kept on this context, and only the first
                    // object returned by ahjw receives it, as a one-element array.
                    DevicePath = ResourceStrings.tds(114931349) + Label;
                    ImageMountObject image = WmiDiskHelper.ahjw(Volume)[0];
                    image.LateBoundObject[ResourceStrings.tds(114931455)] = new string[1] { DevicePath };

                    await WmiOperations.ExecuteBatchAsync(Scope, new ManagementBaseObject[1] { image.LateBoundObject }, Handler, Token).ConfigureAwait(false);
                }

                Trace.WriteLine(ResourceStrings.tds(114931392));
                ManagementObjectWrapper13 profile = await WmiOperations.CreateInstanceAsync(Volume, Handler, Token).ConfigureAwait(false);

                // report stays null unless ImageFile is ConnectMode.G1, while profile is always
                // created.
                WmiObjectWrapper17 report = null;
                if (ImageFile == ConnectMode.G1)
                {
                    Trace.WriteLine(ResourceStrings.tds(114931412));
                    report = await WmiOperations.CreateObjectAsync(Volume, Handler, Token).ConfigureAwait(false);
                }

                if (Settings is { })
                {
                    ManagementPath path;
                    // report's path is chosen only when report exists and Host has an
                    // ExistingSnapshot. When ImageFile is not G1, profile's path is used whatever
                    // the snapshot.
                    if (report is { } && Host.Configuration.ExistingSnapshot is { })
                    {
                        Trace.WriteLine(ResourceStrings.tds(114931007) + Settings.adio);
                        path = report.GetPath();
                    }
                    else
                    {
                        Trace.WriteLine(ResourceStrings.tds(114931048) + Settings.adio);
                        path = profile.GetPath();
                    }
                    Trace.WriteLine(ResourceStrings.tds(114931018));

                    await WmiOperations.CloneAndRunAsync(Volume, path, Settings, Handler, Token).ConfigureAwait(false);
                }

                Trace.WriteLine(ResourceStrings.tds(114931112));
                await WmiOperations.CloneObjectAsync(Volume, Handler, Token).ConfigureAwait(false);

                // Attaching runs last, after the optional clone-and-run and the object clone,
                // using VolumeName and the fixed arguments 1 and 1.
                await WmiOperations.AttachWithPathsAsync(Volume, VolumeName, 1, 1, ResourceStrings.tds(114931125), (string)null, Handler, Token).ConfigureAwait(false);
            }
        }

        private sealed partial class PredicateCache
        {
            // A 32-bit x86 operating system.
            internal bool zir((string, IMAGE_FILE_MACHINE, Version) machine) => machine.Item2 == IMAGE_FILE_MACHINE.I386;
        }
    }
}
