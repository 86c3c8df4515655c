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
