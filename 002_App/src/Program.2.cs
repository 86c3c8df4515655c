using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Devio.Server.Services;
using DiscUtils;
using DiscUtils.Iso9660;
using DiscUtils.Streams;
using LTRData.Extensions.Formatting;

internal static partial class DiskImageTasks
{
    /// <summary>
    /// Parsed once when the type initializes; a malformed string makes every use of this class fail
    /// with a type initialization error.
    /// </summary>
    private static readonly Guid ComponentGuid = new Guid(ResourceStrings.GetString(114833592));

    static async Task<string> BackupFileAsync(IWin32Window parentWindow, string fileName)
    {
        // Loops until a path is initialized or the user gives up; every exit returns either the
        // accepted path or null.
        for (; ; )
        {
            // A null name is never opened; the user is asked for a path first.
            if (fileName == null)
            {
                PromptForPath(parentWindow, ref fileName);
                continue;
            }

            var tmpFile = new FileInfo(fileName);

            try
            {
                // A missing or zero-length file skips the write probe and the replace prompt and
                // goes straight to initialization.
                if (tmpFile.Exists && tmpFile.Length > 0)
                {
                    FileStream backupstream;

                    try
                    {
                        backupstream = await Task.Run(() => OpenImageFile(tmpFile));
                    }
                    catch (IOException ex)
                    {
                        throw new Exception(ResourceStrings.GetString(114834268), ex);
                    }

                    var buffer = ArrayPool<byte>.Shared.Rent(65536);

                    try
                    {
                        // Write probe: reads up to the first 64 KiB and writes the same bytes back
                        // at offset 0, so the file proves writable while its content stays
                        // unchanged.
                        backupstream.Seek(0, SeekOrigin.Begin);
                        // Rent can return a larger array, so the slice caps the read at 64 KiB;
                        // for a 10 KiB file read is 10240 and only those bytes are written back.
                        var read = await backupstream.ReadAsync(buffer.AsMemory(0, 65536), default);
                        backupstream.Seek(0, SeekOrigin.Begin);
                        await backupstream.WriteAsync(buffer.AsMemory(0, read), default);
                        await backupstream.FlushAsync();
                    }
                    catch (IOException)
                    {
                        backupstream.Close();
                        // Nulling the stream keeps the finally block from closing it a second
                        // time; the finally still runs before the continue.
                        backupstream = null;

                        var retry_answer = MessageBox.Show(parentWindow, ResourceStrings.GetString(114834325) + fileName + ResourceStrings.GetString(114834422),
                            ResourceStrings.GetString(114834013), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        if (retry_answer != DialogResult.Yes)
                            return null;

                        PromptForPath(parentWindow, ref fileName);
                        continue;
                    }
                    finally
                    {
                        ArrayPool<byte>.Shared.Return(buffer, false);
                        backupstream?.Close();
                    }

                    // Yes keeps the existing file, No deletes it before initialization, and Cancel
                    // abandons the operation with null.
                    var backup_answer = MessageBox.Show(parentWindow, $"{ResourceStrings.GetString(114834325)}{fileName}{ResourceStrings.GetString(114834055)}{tmpFile.LastWriteTime}{ResourceStrings.GetString(114834165)}",
                        ResourceStrings.GetString(114833737), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    if (backup_answer == DialogResult.Cancel)
                        return null;

                    if (backup_answer == DialogResult.No)
                        await Task.Run(tmpFile.Delete);
                }

                await Task.Run(() => InitializeImageFile(tmpFile));

                return fileName;
            }
            catch (Exception ex)
            {
                // Reached by any failure in opening, probing, deleting or initializing, including
                // the wrapped open error; Yes falls through to the path prompt below and loops, No
                // returns null.
                var answer = MessageBox.Show(parentWindow, $"{ResourceStrings.GetString(114833854)}{fileName}{ResourceStrings.GetString(114833813)}{ex.JoinMessages(Environment.NewLine)}{ResourceStrings.GetString(114833856)}",
                    ResourceStrings.GetString(114833525), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                if (answer == DialogResult.No)
                    return null;
            }

            PromptForPath(parentWindow, ref fileName);
        }
    }

    public static async Task<DevioServiceBase> CreateDiskAsync(
        IWin32Window parentWindow,
        ScsiAdapter adapter,
        string path,
        DevioServiceFactory.VirtualDiskAccess access,
        DevioServiceFactory.ProviderType proxy,
        bool isRemovable,
        DeviceFlags flags,
        uint blocksize,
        bool isCdrom,
        bool isWritable,
        bool isRemote,
        bool forceNew,
        bool useDefaultName,
        bool useFileName)
    {
        string backing = null;

        if (access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay)
        {
            if (useDefaultName)
            {
                // The fixed default name is used as it is, without the existence check or the
                // replace prompt.
                backing = ResourceStrings.GetString(114914328);
            }
            else
            {
                if (useFileName)
                {
                    backing = $"{Path.GetFileName(path.AsSpan())}{ResourceStrings.GetString(114933124)}";
                    // The derived name is only a suggestion shown in the prompt.
                    PromptForPath(parentWindow, ref backing);
                }
                else
                    backing = path + ResourceStrings.GetString(114933124);

                backing = await BackupFileAsync(parentWindow, backing).ConfigureAwait(false);

                // Null means the user gave up in BackupFileAsync, so no disk is created.
                if (backing == null)
                    return null;
            }

            // The image itself is then opened read-only and all writes go to the backing file
            // named above.
            access = DevioServiceFactory.VirtualDiskAccess.ReadOnly;
            flags |= DeviceFlags.ReadOnly | DeviceFlags.WriteOverlay;
        }

        var disk = await CreateDiskCoreAsync(adapter, path, access, proxy, isRemovable, flags, blocksize, backing, isCdrom, isWritable, isRemote, forceNew, null).ConfigureAwait(false);

        return disk;
    }

    static async ValueTask<bool> InstallDriver(IWin32Window parentform, Func<CancellationToken, Task<string>> getSetupPath, CancellationToken cancellationToken)
    {
        // Returns true without prompting when a driver version is already detected.
        if (DiskImageHelpers.DriverVersion != null)
            return true;

        var answer = MessageBox.Show(parentform, ResourceStrings.GetString(114934810), ResourceStrings.GetString(114895891), MessageBoxButtons.YesNo);

        if (answer != DialogResult.Yes)
            return false;

        var setup_filename = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.System), ResourceStrings.GetString(114934878));

        var setup_path = await getSetupPath(cancellationToken).ConfigureAwait(false);

        using (var setupproc = Process.Start(setup_filename,
            ResourceStrings.GetString(114934944) + setup_path + ResourceStrings.GetString(114930693)))
        {
            // Cancelling only stops the wait; the setup process keeps running.
            await setupproc.WaitForExitAsync(cancellationToken).ConfigureAwait(false);
        }

        // Success is judged by detecting the driver again, not by the setup exit code.
        return DiskImageHelpers.DriverVersion != null;
    }

    private static KeyValuePair<string, StreamBuilder> Convert(KeyValuePair<string, CDBuilder> entry) =>
        new KeyValuePair<string, StreamBuilder>(entry.Key, entry.Value);

    private static bool HasStream(DiskImageRecord record) => record.FileSystem is not null;

    private static (string, Stream, IFileSystem) SelectEntry(DiskImageRecord record) =>
        (record.Name, record.Stream, record.FileSystem);

    private sealed class ModalDialogHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public T Owner;

        internal void HandleRequest(object sender, MountStatusEventArgs e)
        {
            // Missing text throws before any dialog is shown.
            ArgumentNullException.ThrowIfNull(e.Caption);
            ArgumentNullException.ThrowIfNull(e.Message);
            ArgumentNullException.ThrowIfNull(e.Details);

            using var dialog = new MainForm
            {
                Caption = e.Caption,
                Message = e.Message,
                Details = e.Details,
                StartPosition = FormStartPosition.CenterParent
            };

            // Invoke runs the dialog on the owner's interface thread and blocks this thread until
            // it closes.
            var result = (DialogResult?)Owner.Invoke(new Func<DialogResult>(() => dialog.ShowDialog(Owner)), null);

            // Yes stands for ignore-all; closing the dialog any other way aborts.
            e.Result = result switch
            {
                DialogResult.Retry => ResultChoice.Retry,
                DialogResult.Ignore => ResultChoice.Ignore,
                DialogResult.Yes => ResultChoice.IgnoreAll,
                _ => ResultChoice.Abort
            };
        }
    }

    private sealed class DeviceParameterBuilder<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public DiscUtils.VirtualDisk DiskImage;
        public string Path;
        public FileSystemParameters FileSystemOptions;
        public bool ReadOnly;

        internal VirtualDiskHost BuildServiceArgs(DiskServiceKey key)
        {
            // An image that cannot be written is exposed as a read-only file system with the
            // read-only flag; both variants are removable.
            if (!DiskImage.Content.CanWrite)
            {
                return new VirtualDiskHost
                {
                    ServiceName = key.ServiceName,
                    Provider = key.Provider,
                    ImagePath = Path,
                    Parameters = FileSystemOptions,
                    ReadOnly = ReadOnly,
                    BlockSize = key.BlockSize,
                    Access = DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem,
                    Flags = DeviceFlags.ReadOnly | DeviceFlags.Removable
                };
            }

            return new VirtualDiskHost
            {
                ServiceName = key.ServiceName,
                Provider = key.Provider,
                ImagePath = Path,
                Parameters = FileSystemOptions,
                ReadOnly = ReadOnly,
                BlockSize = key.BlockSize,
                Access = DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem,
                Flags = DeviceFlags.Removable
            };
        }
    }

    private sealed class FileSystemMountHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public DiskSourceOptions Source;
        public Action<string> OnProgress;
        public CancellationToken Cancellation;

        internal VirtualDiskHost CreateFileSystemArgs((string, Stream, IFileSystem) entry) =>
            CreateFileSystemHost(entry, Source.Image.FullName, Source.GetFileSystemParameters(), Source.MountPoint, OnProgress, Cancellation);
    }

    private sealed class ScsiEnumerationHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public ScsiAdapter Adapter;
        public T Owner;
        public Action<string> OnProgress;
        public CancellationToken Cancellation;

        internal IEnumerable<VirtualDiskHost> EnumerateDevices(DiskSourceOptions options) =>
            EnumerateScsiDevices(Adapter, options, Owner, OnProgress, Cancellation);
    }

    private sealed class DiskEnumerationHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public T Owner;
        public Action<string> OnProgress;
        public CancellationToken Cancellation;

        internal IEnumerable<VirtualDiskHost> EnumerateDisks(DiskSourceOptions options) =>
            EnumerateDiskDevices(options, Owner, OnProgress, Cancellation);
    }

    private sealed class CancelableActionHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public CancellationToken Cancellation;
        public bool Cancelled;
        public T Owner;

        internal void HandleAction(object sender, FileSystemCreationArgs e)
        {
            // The token is checked before the Cancelled flag, so it throws even after the user has
            // cancelled the dialogs.
            Cancellation.ThrowIfCancellationRequested();

            // After a Cancel choice every later item is skipped without another dialog.
            if (Cancelled)
            {
                e.Skip = true;
                return;
            }

            var result = DialogResult.None;

            // The result is captured by the lambda; Invoke is synchronous, so it is set before the
            // switch reads it.
            Owner.Invoke(new Func<DialogResult>(() => result = ShowOptionsDialog()), null);

            switch (result)
            {
                // Ignore skips only this item, Cancel skips this and all later ones, and Abort
                // stops the whole operation; any other result carries on.
                case DialogResult.Ignore:
                    e.Skip = true;
                    return;

                case DialogResult.Cancel:
                    Cancelled = true;
                    e.Skip = true;
                    return;

                case DialogResult.Abort:
                    throw new OperationCanceledException();

                default:
                    return;
            }

            DialogResult ShowOptionsDialog()
            {
                using var form = new GuidEditorForm
                {
                    HasExistingKey = e.ExistingKey.HasValue,
                    HasParentKey = e.ParentKey.HasValue,
                    ParentId = e.ParentKey?.Id,
                    HasDefaultKey = e.DefaultKey.HasValue,
                    Overwrite = e.Overwrite,
                    Skip = e.Skip,
                    PreserveAttributes = e.PreserveAttributes,
                    PreserveTimes = e.PreserveTimes,
                    Recursive = e.Recursive
                };

                if (e.IsDirectory)
                    form.Caption = ResourceStrings.GetString(114935194) + e.Name + ResourceStrings.GetString(114912614);
                else
                    form.Caption = ResourceStrings.GetString(114912535) + e.Name + ResourceStrings.GetString(114912614);

                var dialogResult = form.ShowDialog();

                // Edited options are copied back to the event only on OK; otherwise the values it
                // came with stay.
                if (dialogResult == DialogResult.OK)
                {
                    e.Overwrite = form.Overwrite;
                    e.Skip = form.Skip;
                    e.PreserveAttributes = form.PreserveAttributes;
                    e.PreserveTimes = form.PreserveTimes;
                    e.Recursive = form.Recursive;
                }

                return dialogResult;
            }
        }
    }

    private sealed class PathPromptHandler<T> where T : IWin32Window, ISynchronizeInvoke
    {
        public CancellationToken Cancellation;
        public bool Cancelled;
        public string Path;
        public T Owner;

        internal void HandlePathPrompt(object sender, PathPrompt e)
        {
            Cancellation.ThrowIfCancellationRequested();

            // Once cancelled, later prompts return without touching the value.
            if (Cancelled)
                return;

            // Prefills with the remembered value, so a shown dialog starts with it.
            e.Value ??= Path;

            // The first request reuses a remembered value without asking; a retry always asks,
            // because the last value was rejected.
            if (!e.IsRetry && Path != null)
                return;

            Func<(DialogResult, string)> showDialog;

            // Retries and new values use masked input; the plain prompt also shows the detail
            // text.
            if (e.IsRetry)
            {
                showDialog = () =>
                {
                    using var form = new InputForm
                    {
                        UsePasswordChar = true,
                        InputText = e.Value,
                        PromptText = $"{ResourceStrings.GetString(114935537)}{e.ItemName}{ResourceStrings.GetString(114935494)}{e.Location}{ResourceStrings.GetString(114935083)}"
                    };

                    var dialogResult = form.ShowDialog();
                    return (dialogResult, form.InputText);
                };
            }
            else if (e.IsNewValue)
            {
                showDialog = () =>
                {
                    using var form = new InputForm
                    {
                        UsePasswordChar = true,
                        InputText = e.Value,
                        PromptText = $"{ResourceStrings.GetString(114935090)}{e.ItemName}{ResourceStrings.GetString(114935494)}{e.Location}{ResourceStrings.GetString(114935043)}"
                    };

                    var dialogResult = form.ShowDialog();
                    return (dialogResult, form.InputText);
                };
            }
            else
            {
                showDialog = () =>
                {
                    using var form = new InputForm
                    {
                        UsePasswordChar = false,
                        InputText = e.Value,
                        PromptText = $"{ResourceStrings.GetString(114935090)}{e.ItemName}{ResourceStrings.GetString(114935494)}{e.Location}{ResourceStrings.GetString(114935136)}{e.Detail}{ResourceStrings.GetString(114935212)}"
                    };

                    var dialogResult = form.ShowDialog();
                    return (dialogResult, form.InputText);
                };
            }

            (DialogResult, string) result = default;

            Owner.Invoke(new Func<(DialogResult, string)>(() => result = showDialog()), null);

            // Cleared so that only an OK result supplies a value; OK also remembers it for later
            // prompts.
            e.Value = null;

            switch (result.Item1)
            {
                case DialogResult.OK:
                    Path = e.Value = result.Item2;
                    return;

                case DialogResult.Cancel:
                    // Later prompts then return without a dialog.
                    Cancelled = true;
                    return;

                case DialogResult.Abort:
                    throw new OperationCanceledException();

                default:
                    return;
            }
        }
    }
}
