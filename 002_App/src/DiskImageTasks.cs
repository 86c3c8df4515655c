/*
 * Prepares image files and virtual disks for the user interface. It asks for paths through file
 * dialogs that share one client GUID, checks or creates a write-overlay file, installs the driver
 * on request, and creates disk devices on a SCSI adapter. For a read-write overlay,
 * CreateDiskAsync picks the overlay name and passes it through BackupFileAsync. It then switches
 * the access to read-only with overlay flags before CreateDiskCoreAsync opens the provider and
 * attaches the service. BackupFileAsync loops until it has a usable file, the user declines, or a
 * dialog cancel escapes it.
 */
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
    /// Both dialogs get this GUID as ClientGuid, so Windows remembers one folder and dialog state
    /// for them, kept apart from other dialogs.
    /// </summary>
    private static readonly Guid ComponentGuid = new Guid(ResourceStrings.GetString(114833592));

    /// <summary>
    /// Returns a path to a file that exists, or null when the user declines. A non-empty file is
    /// tested by reading up to 64 KiB and writing the same bytes back in place, which proves
    /// exclusive write access without changing the content.
    /// </summary>
    internal static async Task<string> BackupFileAsync(IWin32Window parentWindow, string fileName)
    {
        for (; ; )
        {
            // This call is outside the try, so cancelling the dialog here throws
            // OperationCanceledException out of the method.
            if (fileName == null)
            {
                PromptForPath(parentWindow, ref fileName);
                continue;
            }

            var tmpFile = new FileInfo(fileName);

            try
            {
                // A missing or empty file skips the check and the keep-or-delete question, and is
                // just created at the end.
                if (tmpFile.Exists && tmpFile.Length > 0)
                {
                    FileStream backupstream;

                    try
                    {
                        // An IOException from the exclusive open is wrapped with a message and
                        // reaches the outer catch, which offers to choose another path.
                        backupstream = await Task.Run(() => OpenImageFile(tmpFile));
                    }
                    catch (IOException ex)
                    {
                        throw new Exception(ResourceStrings.GetString(114834268), ex);
                    }

                    // The rented array may be longer than 65536 bytes, so the slices keep to
                    // 65536. Only the bytes actually read are written back: a 1000-byte file reads
                    // and rewrites 1000 bytes.
                    var buffer = ArrayPool<byte>.Shared.Rent(65536);

                    try
                    {
                        backupstream.Seek(0, SeekOrigin.Begin);
                        var read = await backupstream.ReadAsync(buffer.AsMemory(0, 65536), default);
                        // Seeking back makes the write land on exactly the bytes just read.
                        backupstream.Seek(0, SeekOrigin.Begin);
                        await backupstream.WriteAsync(buffer.AsMemory(0, read), default);
                        await backupstream.FlushAsync();
                    }
                    catch (IOException)
                    {
                        // The stream is closed and nulled here so the finally block does not close
                        // it again.
                        backupstream.Close();
                        backupstream = null;

                        var retry_answer = MessageBox.Show(parentWindow, ResourceStrings.GetString(114834325) + fileName + ResourceStrings.GetString(114834422),
                            ResourceStrings.GetString(114834013), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        if (retry_answer != DialogResult.Yes)
                            return null;

                        // This prompt is inside the try, so cancelling it leads to the outer
                        // catch's error question rather than straight out of the method.
                        PromptForPath(parentWindow, ref fileName);
                        // The continue still runs the finally block, which returns the buffer
                        // before the loop restarts.
                        continue;
                    }
                    finally
                    {
                        ArrayPool<byte>.Shared.Return(buffer, false);
                        backupstream?.Close();
                    }

                    var backup_answer = MessageBox.Show(parentWindow, $"{ResourceStrings.GetString(114834325)}{fileName}{ResourceStrings.GetString(114834055)}{tmpFile.LastWriteTime}{ResourceStrings.GetString(114834165)}",
                        ResourceStrings.GetString(114833737), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    if (backup_answer == DialogResult.Cancel)
                        return null;

                    // Answering No deletes the old file, and InitializeImageFile then creates a
                    // new empty one. Answering Yes keeps the existing content.
                    if (backup_answer == DialogResult.No)
                        await Task.Run(tmpFile.Delete);
                }

                await Task.Run(() => InitializeImageFile(tmpFile));

                return fileName;
            }
            catch (Exception ex)
            {
                // Any failure, including the wrapped open error, asks whether to try again. Yes
                // falls through to the path prompt below.
                var answer = MessageBox.Show(parentWindow, $"{ResourceStrings.GetString(114833854)}{fileName}{ResourceStrings.GetString(114833813)}{ex.JoinMessages(Environment.NewLine)}{ResourceStrings.GetString(114833856)}",
                    ResourceStrings.GetString(114833525), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                if (answer == DialogResult.No)
                    return null;
            }

            // This call is outside the try, so cancelling here throws OperationCanceledException
            // to the caller.
            PromptForPath(parentWindow, ref fileName);
        }
    }

    /// <summary>
    /// Only ReadWriteOverlay access adds steps before CreateDiskCoreAsync. A null result means the
    /// user declined to choose an overlay file.
    /// </summary>
    public static async Task<DevioServiceBase> CreateDiskAsync(
        IWin32Window parentWindow,
        ScsiAdapter adapter,
        string path,
        DevioServiceFactory.VirtualDiskAccess access,
        DevioServiceFactory.ProviderType proxy,
        bool fakeMbr,
        DeviceFlags flags,
        uint blocksize,
        bool recognizedPartitionTable,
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
                // The default name is used as it stands: it is neither checked nor created by
                // BackupFileAsync.
                backing = ResourceStrings.GetString(114914328);
            }
            else
            {
                if (useFileName)
                {
                    // The dialog starts at the image's own file name plus a suffix, so
                    // "D:\img\disk.vhd" offers "disk.vhd" followed by that suffix. Cancelling the
                    // dialog throws OperationCanceledException.
                    backing = $"{Path.GetFileName(path.AsSpan())}{ResourceStrings.GetString(114933124)}";
                    PromptForPath(parentWindow, ref backing);
                }
                else
                    backing = path + ResourceStrings.GetString(114933124);

                backing = await BackupFileAsync(parentWindow, backing).ConfigureAwait(false);

                if (backing == null)
                    return null;
            }

            // The original image is opened read-only, and writes go to the overlay file named by
            // backing through the WriteOverlay flag.
            access = DevioServiceFactory.VirtualDiskAccess.ReadOnly;
            flags |= DeviceFlags.ReadOnly | DeviceFlags.WriteOverlay;
        }

        var disk = await CreateDiskCoreAsync(adapter, path, access, proxy, fakeMbr, flags, blocksize, backing, recognizedPartitionTable, isWritable, isRemote, forceNew, null).ConfigureAwait(false);

        return disk;
    }

    /// <summary>
    /// Returns true at once when a driver version is already reported. Otherwise it asks the user,
    /// runs the setup program from the system folder with the path that getSetupPath returns, and
    /// waits for it to exit. Cancelling the wait throws but does not stop the setup process.
    /// </summary>
    internal static async ValueTask<bool> InstallDriver(IWin32Window parentform, Func<CancellationToken, Task<string>> getSetupPath, CancellationToken cancellationToken)
    {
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
            await setupproc.WaitForExitAsync(cancellationToken).ConfigureAwait(false);
        }

        // Success depends on whether the driver is detected after setup, not on the process exit
        // code.
        return DiskImageHelpers.DriverVersion != null;
    }

    internal static Guid GetSaveDialogGuid() => ComponentGuid;

    /// <summary>
    /// Asks for an image file path, starting from <paramref name="fileName"/>. Cancelling the
    /// dialog throws <see cref="OperationCanceledException"/>.
    /// </summary>
    internal static void PromptForPath(IWin32Window parentWindow, ref string fileName)
    {
        // OverwritePrompt is off because BackupFileAsync handles existing files with its own
        // keep-or-delete question.
        using var dialog = new SaveFileDialog
        {
            FileName = fileName,
            OverwritePrompt = false,
            ClientGuid = ComponentGuid
        };

        // Unlike AskOpenImageFile, which returns null, a cancel here throws, so callers must catch
        // OperationCanceledException.
        if (dialog.ShowDialog(parentWindow) != DialogResult.OK)
            throw new OperationCanceledException();

        fileName = dialog.FileName;
    }

    /// <summary>
    /// Asks for an image file to open, starting from <paramref name="fileName"/>; null when the
    /// user cancels.
    /// </summary>
    internal static string AskOpenImageFile(IWin32Window parentWindow, string fileName)
    {
        using var dialog = new OpenFileDialog
        {
            FileName = fileName,
            Filter = DiskMountTasks.ImageFileFilter,
            ClientGuid = ComponentGuid
        };

        return dialog.ShowDialog(parentWindow) == DialogResult.OK ? dialog.FileName : null;
    }

    /// <summary>
    /// FileShare.None stops any other handle from opening the file while it is being checked.
    /// </summary>
    private static FileStream OpenImageFile(FileInfo file) =>
        file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);

    /// <summary>
    /// Creates the image file if it does not exist; an existing file is kept as it is.
    /// </summary>
    private static void InitializeImageFile(FileInfo file)
    {
        // Opening with OpenOrCreate and disposing the stream is the whole effect of this method.
        using var stream = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
    }

    /// <summary>
    /// Opens the image with the provider that its type selects, puts it in a service and creates
    /// the service's disk on the adapter. A fake MBR is asked for as the fake disk signature flag.
    /// </summary>
    internal static async Task<DevioServiceBase> CreateDiskCoreAsync(
        ScsiAdapter adapter,
        string path,
        DevioServiceFactory.VirtualDiskAccess access,
        DevioServiceFactory.ProviderType proxy,
        bool fakeMbr,
        DeviceFlags flags,
        uint blocksize,
        string writeOverlayImage,
        bool recognizedPartitionTable,
        bool isWritable,
        bool isRemote,
        bool forceNew,
        Action<string> progress)
    {
        progress?.Invoke(path);

        // Only ReadWriteOriginal and ReadWriteFileSystem open the image for writing. Every other
        // access, including the ReadOnly that overlays switch to, opens it read-only.
        var fileAccess = access is DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal or DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem
            ? FileAccess.ReadWrite : FileAccess.Read;

        // Task.Run keeps the provider open off the calling thread.
        var provider = await Task.Run(() => DiskInfo.OpenProvider(path, proxy, fileAccess)).ConfigureAwait(false);

        var service = new DevioProviderService(path, provider, access)
        {
            SectorSize = blocksize,
            WriteOverlayImageName = writeOverlayImage,
            AdditionalFlags = flags | (fakeMbr ? DeviceFlags.FakeDiskSignatureIfZero : 0)
        };

        try
        {
            // If device creation fails, the service is disposed before the exception is rethrown,
            // so the caller never receives a half-made service. On success, the caller owns the
            // service.
            adapter.CreateDevice(service);
            return service;
        }
        catch
        {
            service.Dispose();
            throw;
        }
    }
}
