/*
 * Lets the user pick a disk image and access settings, then mounts it. Before mounting, a file
 * that is large compared with the value reported by CimSessionHolder.GetMemorySize and has one of
 * several recognised extensions can be decoded through a stream wrapper into a new sparse file. A
 * progress window shows the copy, and the new file is mounted instead of the original. If that
 * conversion fails or is cancelled, the partial output is deleted and nothing is mounted.
 */
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils.Iso9660;
using LTRData.Extensions.Formatting;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using WinFormsDialogResult = System.Windows.Forms.DialogResult;

namespace App.Dialogs
{
    public sealed partial class MainWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {
        private async Task ConvertAndMountAsync(string targetPath)
        {
            // The result of the driver setup only sets the access dialog's read-only state further
            // down.
            var readOnly = await DiskImageTasks.InstallDriver(this, ExtractDriverAsync, CancellationToken.None);

            // With no usable path, the user is asked for one, and cancelling that dialog ends the
            // method without mounting.
            if (string.IsNullOrWhiteSpace(targetPath) || !File.Exists(targetPath))
            {
                using (var openDialog = new OpenFileDialog()
                {
                    Title = ResourceStrings.Get(114918867),
                    FileName = targetPath,
                    ClientGuid = FileDialogClientGuid,
                    Filter = DiskMountTasks.ImageFileFilter
                })
                {
                    if (openDialog.ShowDialog(this) != WinFormsDialogResult.OK)
                    {
                        return;
                    }

                    targetPath = openDialog.FileName;
                }
            }

            var imageInfo = new DiskAccessDialog2
            {
                Owner = this
            };
            imageInfo.UpdateReadOnlyState(readOnly);

            // A false or null dialog result ends the method before any file work.
            if (!imageInfo.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            // Despite its name, this holds the full path of the converted output file once the
            // save dialog returns. The catch block checks it against null to decide whether a
            // partial file needs deleting.
            string directoryPath = null;
            var fileInfo = new FileInfo(targetPath);

            try
            {
                // Shifting by 10 turns the byte length into units of 1024 bytes, and that value is
                // compared with a quarter of the reported memory size. Only larger files are
                // offered conversion. Smaller files, and large files whose extension matches none
                // of the checks below, are mounted as they are.
                if (fileInfo.Length >> 10 > (long)CimSessionHolder.GetMemorySize() / 4L)
                {
                    Func<Stream, Stream> streamWrapper = null;

                    if (targetPath.EndsWith(ResourceStrings.Get(114918460), StringComparison.OrdinalIgnoreCase)
                        || targetPath.EndsWith(ResourceStrings.Get(114918455), StringComparison.OrdinalIgnoreCase))
                    {
                        streamWrapper = WrapStreamFormat1;
                    }
                    else if (targetPath.EndsWith(ResourceStrings.Get(114918405), StringComparison.OrdinalIgnoreCase)
                        || targetPath.EndsWith(ResourceStrings.Get(114918431), StringComparison.OrdinalIgnoreCase))
                    {
                        streamWrapper = WrapStreamFormat2;
                    }
                    else if (targetPath.EndsWith(ResourceStrings.Get(114918508), StringComparison.OrdinalIgnoreCase)
                        || targetPath.EndsWith(ResourceStrings.Get(114918503), StringComparison.OrdinalIgnoreCase)
                        || targetPath.EndsWith(ResourceStrings.Get(114918515), StringComparison.OrdinalIgnoreCase)
                        || targetPath.EndsWith(ResourceStrings.Get(114918465), StringComparison.OrdinalIgnoreCase))
                    {
                        streamWrapper = WrapStreamFormat3;
                    }

                    // A null wrapper means the extension is not one of the convertible formats, so
                    // the original file is mounted.
                    if (streamWrapper != null)
                    {
                        if (MessageBox.Show(this,
                            string.Concat(ResourceStrings.Get(114889361), targetPath, ResourceStrings.Get(114918480)),
                            ResourceStrings.Get(114895891),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Information) != MessageBoxResult.Yes)
                        {
                            return;
                        }

                        using (var saveDialog = new SaveFileDialog()
                        {
                            Title = ResourceStrings.Get(114948980),
                            AutoUpgradeEnabled = true,
                            CheckPathExists = true,
                            DereferenceLinks = true,
                            FileName = Path.ChangeExtension(Path.GetFileNameWithoutExtension(targetPath), ResourceStrings.Get(114949039)),
                            OverwritePrompt = true,
                            SupportMultiDottedExtensions = true,
                            ValidateNames = true,
                            ClientGuid = DiskImageTasks.GetSaveDialogGuid(),
                            Filter = ResourceStrings.Get(114949050),
                            AddExtension = true,
                            DefaultExt = ResourceStrings.Get(114949039),
                            InitialDirectory = Path.GetTempPath()
                        })
                        {
                            if (saveDialog.ShowDialog(this) != WinFormsDialogResult.OK)
                            {
                                return;
                            }

                            directoryPath = saveDialog.FileName;
                        }

                        // Despite its name, this object is the progress window: it receives status
                        // text and the cancellation source the user can trigger.
                        using var sourceStream = new MainForm2();
                        sourceStream.SetMessage(ResourceStrings.Get(114948994));

                        using var cancellationSource = new CancellationTokenSource();
                        var cancellationToken = cancellationSource.Token;

                        sourceStream.ShowProgress(this, cancellationSource);

                        // Yielding lets the UI dispatcher process pending work, such as showing
                        // the progress window, before the blocking file opens and the copy start.
                        await Task.Yield();

                        using var imageFileStream = File.Open(targetPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);

                        using var stream = streamWrapper(imageFileStream);

                        using var fileStream = File.Create(directoryPath);

                        // Failure to mark the output sparse is only logged. The copy still
                        // proceeds, and the output may then take its full size on disk.
                        try
                        {
                            NativeFileIO.SetFileSparseFlag(fileStream.SafeFileHandle, true);
                        }
                        catch (Exception ex)
                        {
                            var message = string.Concat(ResourceStrings.Get(114949089), directoryPath, ResourceStrings.Get(114895849), ExceptionFormatter.Format(ex));
                            Trace.WriteLine(message);
                            await DiskMountTasks.WriteLogFileAsync(message, default);
                        }

                        // Progress is measured against the source file's length, because the loop
                        // reads the position of the undecoded input stream and not the size of the
                        // output.
                        var completionPosition = new CompletionPosition(imageFileStream.Length);

                        // The copy runs on the thread pool so this method can keep polling and
                        // updating the progress text on the UI thread.
                        var copyTask = Task.Run(() => stream.CopyToAsync(fileStream, cancellationToken), cancellationToken);

                        string fileName = null;

                        do
                        {
                            // The delay uses no token, so a cancellation never ends the wait by
                            // throwing. Each pass waits for whichever finishes first: the copy or
                            // a tick of 500 ms.
                            await Task.WhenAny(copyTask, Task.Delay(500, CancellationToken.None));

                            completionPosition.LengthComplete = imageFileStream.Position;

                            var remaining = completionPosition.EstimatedTimeRemaining;

                            var progressText = $"{ResourceStrings.Get(114949072)}{completionPosition.PercentComplete.ToString(ResourceStrings.Get(114912314))}{ResourceStrings.Get(114948618)}{(remaining.HasValue ? TimeFormatter.Format(remaining.GetValueOrDefault()) : null)}";

                            // The window is updated only when the text changes. Despite its name,
                            // this variable holds the last message shown.
                            if (progressText != fileName)
                            {
                                fileName = progressText;
                                sourceStream.SetMessage(fileName);
                            }
                        }
                        while (!copyTask.IsCompleted);

                        // Rethrows any failure or cancellation of the copy so that the catch below
                        // handles it. When the exception leaves the inner block, the using
                        // declarations dispose the streams before the partial output is deleted.
                        copyTask.GetAwaiter().GetResult();

                        // From here on the converted file, not the original, is what gets mounted.
                        fileInfo = new FileInfo(directoryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // A cancellation anywhere in the exception chain suppresses the error message, but
                // partial output is still removed below.
                if (!ExceptionExtensions.Enumerate(ex).OfType<OperationCanceledException>().Any())
                {
                    var message = string.Concat(ResourceStrings.Get(114948708), ExceptionFormatter.Format(ex));
                    Trace.WriteLine(message);
                    await DiskMountTasks.WriteLogFileAsync(message, default);

                    MessageBox.Show(this, message, ResourceStrings.Get(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // A failed delete is only logged, so the method still returns without mounting.
                if (directoryPath != null && File.Exists(directoryPath))
                {
                    try
                    {
                        File.Delete(directoryPath);
                    }
                    catch (Exception deleteException)
                    {
                        var message = string.Concat(ResourceStrings.Get(114948673), directoryPath, ResourceStrings.Get(114895849), ExceptionFormatter.Format(deleteException));
                        Trace.WriteLine(message);
                        await DiskMountTasks.WriteLogFileAsync(message, default);
                    }
                }

                return;
            }

            // The file passed here is either the original image or the converted copy, with the
            // access mode chosen in the dialog.
            var diskSource = new DiskSourceOptions(fileInfo, null, BootDeviceEmulation.NoEmulation, imageInfo.GetAccess(), null, null, null);

            await MountDiskSourceAsync(diskSource);
        }
    }
}
