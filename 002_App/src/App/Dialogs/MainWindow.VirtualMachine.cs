using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using LorreVan.Utils.ViewClass;
using DiscUtils.Core.WindowsSecurity;
using DiscUtils.Iso9660;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Mounts the snapshot device read-only and reports status until the background mount
        /// finishes, then returns the first mounted path with a fixed suffix appended. It throws
        /// InvalidOperationException if DiskMountTasks has no instance.
        /// </summary>
        private static async Task<string> LoadPathAsync(MainForm2 reporter, CancellationToken cancellationToken, VirtualDiskHost context, MainWindow window, string path, VSCMountItem item)
        {
            var closure = new MountAllClosure
            {
                session = reporter,
                cancellationToken = cancellationToken,
                volume = context,
                window = window,
                driveLetter = path,
            };

            if (DiskMountTasks.GetAdapter() == null)
            {
                throw new InvalidOperationException();
            }

            closure.disk = new DiskSourceOptions(
                new VirtualDiskFileInfo(item.SnapshotDeviceObject ?? ResourceStrings.GetString(114946912) + item.SnapshotId + ResourceStrings.GetString(114946943), access => OpenSnapshot(item)),
                null,
                BootDeviceEmulation.NoEmulation,
                DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem,
                null,
                null,
                null);

            // Set before the task starts so the first status update never passes null.
            closure.imagePath = string.Empty;

            // MountAll fills this list. If it adds no path, indexing at index 0 on return throws.
            closure.paths = new List<string>();

            // The token only stops the task from starting if it is already cancelled. After that,
            // MountAll decides how to react to cancellation.
            var task = Task.Run(closure.MountAll, closure.cancellationToken);

            do
            {
                closure.session.SetStatus(closure.imagePath);

                // Waits 600 ms or until the task ends, whichever comes first. WhenAny does not
                // throw for a faulted task, and the delay ignores cancellation, so this loop only
                // ends through the task completing.
                await Task.WhenAny(Task.Delay(600, CancellationToken.None), task);
            }
            while (!task.IsCompleted);

            // Rethrows MountAll's own exception, including cancellation, without an
            // AggregateException wrapper.
            task.GetAwaiter().GetResult();

            return closure.paths[0] + ResourceStrings.GetString(114892828);
        }

        private sealed partial class MountContext
        {
            public MainWindow Owner;
            public CancellationTokenSource Cancellation;
            public Session2 Host;
            public CompletionPosition Position;
            public CancellationToken Token;
            public MainForm2 Reporter;
            public RAMDiskService RamDisk;
            public MountedDiskStateView Disk;
            public ManagementScope Scope;
            public string ServiceName;
            public ConnectMode ImageFile;
            public long Offset;
            public int Index;
            public Func<WmiObject3, CancellationToken, Task> Handler;
            public WmiInstanceWrapper Volume;
            public WmiRecord3 Table;
            public string DevicePath;
            public string Label;
            public ManagementWrapper4 Settings;
            public string VolumeName;
            public string TargetPath;
            public int Attempts;
            public VirtualDiskHost DeviceContext;
            public Action Callback;
            public Func<MessageBoxResult> ConfirmHandler;

            /// <summary>
            /// Starts the optional external tool without waiting for it. A failure there shows an
            /// error but does not stop the helper loop that follows.
            /// </summary>
            public async void LaunchProcesses()
            {
                if (Host.HasExternalTool())
                {
                    try
                    {
                        // Disposing the Process only releases its handle, so the tool keeps
                        // running.
                        using var process = new Process();

                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = Host.Options.ToolPath;
                        process.StartInfo.Arguments = ResourceStrings.GetString(114931169) + DevicePath + ResourceStrings.GetString(114931188);
                        process.Start();
                    }
                    catch (Exception ex)
                    {
                        var errorClosure = new ErrorClosure
                        {
                            errorClosure = this,
                            exception = ex,
                        };

                        // Shows the dialog on the window's UI thread. Invoke blocks until the user
                        // closes it.
                        Owner.Dispatcher.Invoke(new Func<MessageBoxResult>(errorClosure.ShowError));
                    }
                }

                var executablePath = Path.Join(Environment.SystemDirectory, ResourceStrings.GetString(114930735));

                if (!File.Exists(executablePath))
                {
                    // The delegate is created on first use and reused after that.
                    Owner.Dispatcher.Invoke(ConfirmHandler ??= new Func<MessageBoxResult>(ShowToolMissingMessage));

                    return;
                }

                try
                {
                    do
                    {
                        // EnableRaisingEvents lets Exited fire when the process ends.
                        using var process = new Process
                        {
                            EnableRaisingEvents = true
                        };

                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = executablePath;
                        process.StartInfo.Arguments = ResourceStrings.GetString(114930739) + ServiceName + ResourceStrings.GetString(114930693);
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();

                        // Publishes each attempt's process to DeviceContext before waiting on it.
                        DeviceContext.RunningProcess.SetTarget(process);

                        await new ProcessAwaiter(process);
                    }
                    while (DeviceContext.NeedsRetry());

                    await ShutdownVolumeAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    var exceptionClosure = new ExceptionClosure
                    {
                        errorClosure = this,
                        exception = ex,
                    };

                    Owner.Dispatcher.Invoke(new Func<MessageBoxResult>(exceptionClosure.ShowError));
                }
            }

            /// <summary>
            /// Moves the name that matches the volume's short name to the front by swapping it with
            /// the first entry. For example, [A,B,C] with a match on C becomes [C,B,A]. With no
            /// match, or a match already first, Names is left unwritten.
            /// </summary>
            public async Task ReorderAndApplyAsync()
            {
                var holder = new StringHolder2();

                holder.Value = WmiDiskHelper.GetShortName(WmiDiskHelper.GetDiskName(Volume, VolumeName, 0, 0));

                Validator.Reload(Table.LateBoundObject);

                var names = Table.Names;

                var index = Array.FindIndex(names, new Predicate<string>(holder.Matches));

                if (index > 0)
                {
                    (names[index], names[0]) = (names[0], names[index]);

                    Table.Names = names;
                }

                await WmiOperations.GetInstanceByPathAsync(Table, Handler, Token).ConfigureAwait(false);
            }

            private MessageBoxResult ShowToolMissingMessage() =>
                MessageBox.Show(Owner, new FileNotFoundException(null, Path.Join(Environment.SystemDirectory, ResourceStrings.GetString(114930735))).Message, ResourceStrings.GetString(114895891), MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private sealed class ReloadContext
        {
            public DataGridBinder<PasswordFile> Model;
            public SortableBindingList<PasswordFile> Collection;
            public MainWindow Owner;
            public Button FirstButton;
            public Button SecondButton;
            public Button ThirdButton;
            public Button FourthButton;

            public async void AddFromTemplate(object sender, RoutedEventArgs e)
            {
                var file = await Importer.EditAsync(Model, ResourceStrings.GetString(114933340));

                // Refreshes the grid, because the edit may have added an entry to the collection.
                Collection.ResetBindings();

                Model.SetSelectedItem(file);

                Model.FocusGrid();
            }

            public async void AddNew(object sender, RoutedEventArgs e)
            {
                // Same as AddFromTemplate, but with no template.
                var file = await Importer.EditAsync(Model, (string)null);

                Collection.ResetBindings();

                Model.SetSelectedItem(file);

                Model.FocusGrid();
            }

            public async void EditSelected(object sender, RoutedEventArgs e)
            {
                var selected = Model.GetSelectedItem();

                // With nothing selected, the click does nothing.
                if (selected == null)
                {
                    return;
                }

                try
                {
                    await Importer.EditAsync(Model, selected);
                }
                finally
                {
                    Collection.ResetBindings();
                }
            }
        }

        private sealed partial class MountOperations
        {
            public MainWindow Owner;
            public CancellationTokenSource Cancellation;
            public MountedDiskStateView Disk;
            public ConfigurationBuilder Options;
            public CancellationToken Token;
            public Func<string, (string, IMAGE_FILE_MACHINE, Version)> HeaderParser;
            public Func<(string, bool), IEnumerable<(SecurityIdentifier, string)>> IdentityResolver;
            public Func<FileSecurityInfo, FileSecurityInfo> Transform;
            public Func<string, bool> Filter;
            public Func<string, (string, long?)> SizeResolver;
        }
    }
}
