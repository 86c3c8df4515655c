/*
 * Lets the user pick an image file, optionally writes a filtered copy of a large file to the temp
 * folder, and then passes the result on as an IsoBuildEntry. The path runs like this: a file
 * dialog if the given path is missing, then the ProgressWindow confirmation, then the optional
 * copy with its progress reporting, and then ResolveInputPathAsync. The same ResolveInputPathAsync
 * method is also handed to DialogService.frq at the start. On any failure the temp copy is removed
 * and nothing is passed on.
 */
using System;
using System.Linq;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils.Iso9660;
using LTRData.Extensions.Formatting;

namespace App.Mounting;

public sealed partial class MountWindow : global::System.Windows.Window, global::System.Windows.Forms.IWin32Window
{
    private async global::System.Threading.Tasks.Task OpenImageFileAsync(string inputPath)
    {
        // The bool from this call is stored and only used later, when progressWindow.xoa is set up
        // before that window is shown.
        bool isChecked = await DialogService.frq(this, ResolveInputPathAsync, global::System.Threading.CancellationToken.None);
        // An empty path or a path to a file that does not exist falls back to an open-file dialog,
        // and cancelling that dialog ends the method.
        if (string.IsNullOrWhiteSpace(inputPath) || !global::System.IO.File.Exists(inputPath))
        {
            using System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = ResourceStrings.pka(-1978354454),
                FileName = inputPath,
                ClientGuid = DialogClientGuid,
                Filter = ImageMountTasks.klc
            };
            if (openFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            inputPath = openFileDialog.FileName;
        }
        ProgressWindow progressWindow = new ProgressWindow
        {
            Owner = this
        };
        progressWindow.xoa(isChecked);
        // ShowDialog returns a nullable bool, so both null and false count as cancel and end the
        // method.
        if (!progressWindow.ShowDialog().GetValueOrDefault())
        {
            return;
        }
        // This stays null until a temp target is chosen, and the catch block uses that to decide
        // whether a partial file needs deleting.
        string outputPath = null;
        global::System.IO.FileInfo inputFile = new global::System.IO.FileInfo(inputPath);
        try
        {
            // The file length is shifted into units of 1024 bytes before the comparison; for
            // example, an 8 GiB file gives 8,388,608, which passes if MemoryInfo.urx() returns
            // 16,000,000, whose quarter is 4,000,000.
            if (inputFile.Length >> 10 > (long)MemoryInfo.urx() / 4L)
            {
                global::System.Func<global::System.IO.Stream, global::System.IO.Stream> streamFilter = null;
                // The suffix checks decide which filter wraps the input stream, and a path
                // matching none of them leaves streamFilter null so the original file is used
                // unchanged.
                if (inputPath.EndsWith(ResourceStrings.pka(-1978354483), global::System.StringComparison.OrdinalIgnoreCase) || inputPath.EndsWith(ResourceStrings.pka(-1978354490), global::System.StringComparison.OrdinalIgnoreCase))
                {
                    streamFilter = CachedDelegates.MachineChecker.yrc;
                }
                else if (inputPath.EndsWith(ResourceStrings.pka(-1978354476), global::System.StringComparison.OrdinalIgnoreCase) || inputPath.EndsWith(ResourceStrings.pka(-1978354386), global::System.StringComparison.OrdinalIgnoreCase))
                {
                    streamFilter = CachedDelegates.MachineChecker.yrd;
                }
                else if (inputPath.EndsWith(ResourceStrings.pka(-1978354371), global::System.StringComparison.OrdinalIgnoreCase) || inputPath.EndsWith(ResourceStrings.pka(-1978354378), global::System.StringComparison.OrdinalIgnoreCase) || inputPath.EndsWith(ResourceStrings.pka(-1978354422), global::System.StringComparison.OrdinalIgnoreCase) || inputPath.EndsWith(ResourceStrings.pka(-1978354408), global::System.StringComparison.OrdinalIgnoreCase))
                {
                    streamFilter = CachedDelegates.MachineChecker.yre;
                }
                if (streamFilter != null)
                {
                    if (global::System.Windows.MessageBox.Show(this, string.Concat(ResourceStrings.pka(-1978391268), inputPath, ResourceStrings.pka(-1978354327)), ResourceStrings.pka(-1978395668), global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Information) != global::System.Windows.MessageBoxResult.Yes)
                    {
                        return;
                    }
                    // The target name keeps the input name minus its last extension and then swaps
                    // the next extension for a new one; for example, "disk.a.b" becomes "disk"
                    // plus the new extension.
                    outputPath = global::System.IO.Path.Join(global::System.IO.Path.GetTempPath(), global::System.IO.Path.ChangeExtension(global::System.IO.Path.GetFileNameWithoutExtension(inputPath), ResourceStrings.pka(-1978354171)));
                    // An existing empty file is overwritten without asking, and only a non-empty
                    // one triggers the overwrite prompt.
                    if (global::System.IO.File.Exists(outputPath) && global::Ralverio.ImageMounter.IO.Native.NativeFileIO.GetFileSize(outputPath) > 0 && global::System.Windows.MessageBox.Show(this, string.Concat(ResourceStrings.pka(-1978354146), outputPath, ResourceStrings.pka(-1978354073)), ResourceStrings.pka(-1978395668), global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Warning) != global::System.Windows.MessageBoxResult.Yes)
                    {
                        return;
                    }

                    ProgressDialog progressReporter = new ProgressDialog();
                    progressReporter.ikq(ResourceStrings.pka(-1978354106));
                    global::System.Threading.CancellationTokenSource cancellationSource = new System.Threading.CancellationTokenSource();

                    try
                    {
                        var cancellationToken = cancellationSource.Token;
                        // The progress dialog receives the cancellation source, which is the only
                        // source of cancellation for the copy below.
                        progressReporter.ikp(this, cancellationSource);
                        await global::System.Threading.Tasks.Task.Yield();
                        // FileShare.Read | Delete lets other processes read the input, or delete
                        // it, while the copy runs.
                        using var inputStream = global::System.IO.File.Open(inputPath, global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read, global::System.IO.FileShare.Read | global::System.IO.FileShare.Delete);

                        // The using declarations are disposed in reverse order: output first, then
                        // the filter stream, then the input file.
                        using var zip = streamFilter(inputStream);
                        using var output = global::System.IO.File.Create(outputPath);
                        try
                        {
                            // A failure to mark the output sparse is only logged, and the copy
                            // still goes ahead.
                            global::Ralverio.ImageMounter.IO.Native.NativeFileIO.SetFileSparseFlag(output.SafeFileHandle, true);
                        }
                        catch (global::System.Exception ex)
                        {
                            string text = ResourceStrings.pka(-1978354009) + outputPath + ResourceStrings.pka(-1978395412) + ExceptionFormatter.Format(ex);
                            global::System.Diagnostics.Trace.WriteLine(text);
                            await ImageMountTasks.kld(text);
                        }
                        // Progress is measured against the input length and read position, not
                        // against the bytes written to the output.
                        var completionPosition = new global::Ralverio.ImageMounter.IO.Streams.CompletionPosition(inputStream.Length);
                        var copyTask = global::System.Threading.Tasks.Task.Run(() => zip.CopyToAsync(output, cancellationToken), cancellationToken);
                        string lastStatus = null;
                        do
                        {
                            // The loop wakes when the copy finishes or after 500 ms, whichever
                            // comes first, so the status updates at most twice a second.
                            await global::System.Threading.Tasks.Task.WhenAny(copyTask, global::System.Threading.Tasks.Task.Delay(500));
                            completionPosition.LengthComplete = inputStream.Position;
                            var s = $"{ResourceStrings.pka(-1978354028)}{completionPosition.PercentComplete.ToString(ResourceStrings.pka(-1978381358))}{ResourceStrings.pka(-1978353970)}{(completionPosition.EstimatedTimeRemaining is global::System.TimeSpan remaining ? TimeFormatter.Format(remaining) : null)}";
                            // The dialog text is only pushed when it differs from the last text
                            // shown, which avoids redundant UI updates.
                            if (s != lastStatus)
                            {
                                lastStatus = s;
                                progressReporter.ikq(lastStatus);
                            }
                        }
                        while (!copyTask.IsCompleted);
                        // Awaiting the finished task rethrows any copy failure or cancellation
                        // into the outer catch.
                        await copyTask;

                        // From here on the rest of the method works with the written copy instead
                        // of the original file.
                        inputFile = new global::System.IO.FileInfo(outputPath);
                    }
                    finally
                    {
                        cancellationSource.Dispose();
                        progressReporter.Dispose();
                    }
                }
            }
        }
        catch (global::System.Exception ex)
        {
            // Cancellation anywhere in the exception chain is kept silent, and any other error is
            // logged and shown to the user.
            if (!ex.Enumerate().OfType<global::System.OperationCanceledException>().Any())
            {
                string text2 = ResourceStrings.pka(-1978353888) + ExceptionFormatter.Format(ex);
                global::System.Diagnostics.Trace.WriteLine(text2);
                await ImageMountTasks.kld(text2);
                global::System.Windows.MessageBox.Show(this, text2, ResourceStrings.pka(-1978395668), global::System.Windows.MessageBoxButton.OK, global::System.Windows.MessageBoxImage.Error);
            }
            // A partial or complete temp file is removed on every error path, including
            // cancellation. If the delete itself fails, that is only logged.
            if (outputPath != null && global::System.IO.File.Exists(outputPath))
            {
                try
                {
                    global::System.IO.File.Delete(outputPath);
                }
                catch (global::System.Exception deleteException)
                {
                    string text3 = ResourceStrings.pka(-1978353913) + outputPath + ResourceStrings.pka(-1978395412) + ExceptionFormatter.Format(deleteException);
                    global::System.Diagnostics.Trace.WriteLine(text3);
                    await ImageMountTasks.kld(text3);
                }
            }
            // Returning here means no IsoBuildEntry is created after an error.
            return;
        }
        // After an unpack inputFile points to the unpacked file; when no unpack was done it still
        // points to the original file, so the original is passed on here.
        IsoBuildEntry itemInput = new IsoBuildEntry(inputFile, null, BootDeviceEmulation.NoEmulation, progressWindow.ajjc(), null, null);
        // The entry goes to the same ResolveInputPathAsync that was earlier passed to
        // DialogService.frq.
        await ResolveInputPathAsync(itemInput);
    }
}
