/*
 * Async helpers for a disk-image GUI: handling a set of devices in parallel, rescanning a disk and
 * bringing its volumes online, removing virtual devices with a confirmed forced fallback, running
 * an image conversion or a raw disk-to-disk copy behind a progress dialog, and appending to a
 * shared log. The long-running jobs share one pattern: a worker task advances a CompletionPosition
 * while the calling task polls it every 200 or 500 ms and updates the dialog only when the status
 * text changes. Failures are traced and, unless the user cancelled, logged and shown in a message
 * box. Writes to the log file are serialized through LogSemaphore. Defining TRACE keeps the many
 * Trace.WriteLine calls compiled in.
 */
#define TRACE

using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.Devio.Server.Services;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils.Streams;
using LTRData.Extensions.Formatting;

internal static partial class ImageMountTasks
{
	/// <summary>
	/// Items that are not DeviceDescriptor are skipped by OfType, and the rest go to
	/// HandleDeviceAsync concurrently. A failure ends the loop and is only traced, so callers never
	/// see it.
	/// </summary>
	internal static async Task ForEachDeviceAsync(IEnumerable devices)
	{
		try
		{
			await Parallel.ForEachAsync(devices.OfType<DeviceDescriptor>(), HandleDeviceAsync).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ResourceStrings.GetString(-1978341769) + ExceptionFormatter.Format(ex));
		}
	}

	/// <summary>
	/// Returns the volume names found on the disk, whether any volume was passed to DiskQuery, and
	/// whether the layout holds a data partition.
	/// </summary>
	internal static async Task<(string[], bool, bool)> RescanVolumesAsync(string devicePath)
	{
		bool hasDataPartition = false;
		int partitionCount = 0;
		bool offline = false;

		using (var disk = new DiskDevice(devicePath, FileAccess.Read))
		{
			var partitions = disk.DriveLayoutEx?.Partitions;
			if (partitions != null)
			{
				// Only partitions that pass IsVolumePartition count toward the number of volumes
				// the loop below waits for.
				partitionCount = partitions.Count(IsVolumePartition);
				Trace.WriteLine($"{ResourceStrings.GetString(-1978359091)}{partitionCount}{ResourceStrings.GetString(-1978345015)}{partitions.Count}{ResourceStrings.GetString(-1978344918)}");
				if (partitions.Any(IsDataPartition))
				{
					hasDataPartition = true;
					Trace.WriteLine(ResourceStrings.GetString(-1978344955));
				}
			}
			else
			{
				Trace.WriteLine(ResourceStrings.GetString(-1978344864));
			}

			// With no volume partitions the method returns at once, skipping the wait, mounting
			// and query steps.
			if (partitionCount == 0)
			{
				return (Array.Empty<string>(), false, false);
			}

			// An unknown offline policy is treated as offline, which makes the retry loop stop
			// after its first enumeration.
			offline = disk.DiskPolicyOffline.GetValueOrDefault(true);
		}

		string[] volumes = Array.Empty<string>();
		// Up to 15 enumerations with 200 ms between them, so at most 2.8 s of waiting. For
		// example, with 2 partitions and 1 volume seen at first, the loop repeats until 2 appear.
		// It also stops when the disk is offline or UpdateDiskProperties returns false.
		for (int attempt = 1; attempt <= 15; attempt++)
		{
			volumes = NativeFileIO.EnumerateDiskVolumes(devicePath).ToArray();
			Trace.WriteLine($"{ResourceStrings.GetString(-1978359091)}{volumes.Length}{ResourceStrings.GetString(-1978344896)}{partitionCount}{ResourceStrings.GetString(-1978399033)}");
			if (offline || volumes.Length >= partitionCount || !NativeFileIO.UpdateDiskProperties(devicePath))
			{
				break;
			}

			await Task.Delay(200).ConfigureAwait(false);
		}

		bool processed = false;
		// Each volume has its own try block, so one failing volume does not stop the rest.
		foreach (string volume in volumes)
		{
			try
			{
				string volumeName = volume.TrimEnd('\\');
				using (var volumeDevice = new DiskDevice(volumeName, FileAccess.ReadWrite))
				{
					// The volume is brought online before a mount point is looked up or assigned.
					volumeDevice.SetVolumeOffline(false);
				}

				char driveLetter = NativeFileIO.FindFirstFreeDriveLetter();
				string mountPoint = NativeFileIO.EnumerateVolumeMountPoints(volume).FirstOrDefault();
				// A drive letter is assigned only when a free letter exists ('\0' means none) and
				// the volume has no mount point yet.
				if (driveLetter != '\0' && string.IsNullOrWhiteSpace(mountPoint))
				{
					mountPoint = $"{driveLetter}{ResourceStrings.GetString(-1978367281)}";
					NativeFileIO.SetVolumeMountPoint(mountPoint, volume);
				}

				// When no mount point could be found or assigned, the trace line shows the volume
				// name itself.
				if (string.IsNullOrWhiteSpace(mountPoint))
				{
					mountPoint = volume;
				}

				Trace.WriteLine($"{ResourceStrings.GetString(-1978344820)}{volume}{ResourceStrings.GetString(-1978344803)}{mountPoint}{ResourceStrings.GetString(-1978400756)}");

				// This inner try keeps a query failure from skipping the handle open below.
				try
				{
					if (DiskQuery.IsEnabled())
					{
						using (var volumeInfo = Converters.FromVolume(volume))
						{
							// Only volumes whose info reports version 2 or higher are queried. One
							// successful query sets processed for the whole call.
							if (volumeInfo.Version >= 2u)
							{
								await DiskQuery.QueryAsync(volumeInfo).ConfigureAwait(false);
								processed = true;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Concat(ResourceStrings.GetString(-1978344731), volume, ResourceStrings.GetString(-1978395412), ExceptionFormatter.Format(ex)));
				}

				// The backup handle is closed as soon as it opens. An error here is caught and
				// traced by the outer handler.
				NativeFileIO.OpenBackupHandle(volume, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete, FileMode.Open).Close();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Concat(ResourceStrings.GetString(-1978344746), volume, ResourceStrings.GetString(-1978395412), ExceptionFormatter.Format(ex)));
			}
		}

		return (volumes, processed, hasDataPartition);
	}

	/// <summary>
	/// The device is first removed with RemoveDeviceSafe. If that throws, a Yes/No prompt with No
	/// as the default asks whether to continue, and only Yes leads to RemoveDevice.
	/// </summary>
	internal static async Task RunAndReportAsync(System.Windows.Window owner, uint deviceNumber)
	{
		try
		{
			try
			{
				// A successful safe removal returns here, and the finally block still runs
				// GC.Collect.
				await Task.Run(() => RemoveDeviceSafe(deviceNumber));
				return;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionFormatter.Format(ex));
				if (System.Windows.MessageBox.Show(owner, string.Concat(ResourceStrings.GetString(-1978362242), ex.JoinMessages(), ResourceStrings.GetString(-1978362228)), ex.GetBaseException().GetType().Name, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.No) != System.Windows.MessageBoxResult.Yes)
				{
					return;
				}
			}

			try
			{
				await Task.Run(() => RemoveDevice(deviceNumber));
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionFormatter.Format(ex));
				System.Windows.MessageBox.Show(owner, ex.JoinMessages(), ex.GetBaseException().GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
			}
		}
		finally
		{
			// Runs on every exit path, including the early returns and the declined prompt.
			GC.Collect();
		}
	}

	/// <summary>
	/// TOwner must be both a WPF Window, for its Title, and an IWin32Window, so it can parent the
	/// WinForms progress dialog.
	/// </summary>
	internal static async Task RunWithProgressAsync<TOwner>(TOwner owner, string displayName, string sourcePath, string targetPath, string options)
		where TOwner : System.Windows.Window, IWin32Window
	{
		using var disposables = new DisposableList();
		using var cancellation = new CancellationTokenSource();
		CancellationToken cancellationToken = cancellation.Token;

		var progress = new ProgressDialog();
		progress.SetTitle(string.Concat(ResourceStrings.GetString(-1978381435), displayName, ResourceStrings.GetString(-1978381316)));
		// The disposable list disposes the dialog when the method exits, whether the job succeeded
		// or failed.
		disposables.Add(progress);
		progress.ShowProgress(owner, cancellation);

		try
		{
			// The job starts at position 0. DiskImageHelpers.RunAsync advances this object as it
			// works, and the loop below only reads it.
			var completion = new CompletionPosition(0L);
			string toolPath = string.Concat(ResourceStrings.GetString(-1978381321), AppPathProvider.GetPath());
			// The task starts running here. Its item confirmations are shown with the progress
			// dialog as their owner.
			Task task = DiskImageHelpers.RunAsync(item => ConfirmItem(progress, item), WriteLog, completion, toolPath, sourcePath, targetPath, displayName, options, cancellationToken);

			string lastStatus = null;
			do
			{
				TimeSpan? remaining = completion.EstimatedTimeRemaining;
				string status = string.Concat(ResourceStrings.GetString(-1978344499), completion.PercentComplete.ToString(ResourceStrings.GetString(-1978381358)), ResourceStrings.GetString(-1978353970), remaining.HasValue ? TimeFormatter.Format(remaining.GetValueOrDefault()) : null);
				if (status != lastStatus)
				{
					lastStatus = status;
					progress.SetStatus(lastStatus);
				}

				// Waits up to 500 ms or until the job ends. WhenAny does not rethrow the job's
				// exception.
				await Task.WhenAny(Task.Delay(500), task);
			}
			while (!task.IsCompleted);

			// Rethrows any exception from the job with its original type, so it reaches the catch
			// block below.
			task.GetAwaiter().GetResult();
			progress.SetStatus(ResourceStrings.GetString(-1978342366));
			MessageBox.Show(progress, string.Concat(ResourceStrings.GetString(-1978368105), displayName, ResourceStrings.GetString(-1978342377)), owner.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		catch (Exception ex)
		{
			string message = ExceptionFormatter.Format(ex);
			Trace.WriteLine(message);
			// After a cancellation the error is only traced: nothing is logged and no message box
			// appears.
			if (!cancellationToken.IsCancellationRequested)
			{
				WriteLog(message);
				MessageBox.Show(progress, string.Concat(ResourceStrings.GetString(-1978379142), displayName, ResourceStrings.GetString(-1978395412), ex.JoinMessages(ResourceStrings.GetString(-1978354543))), owner.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Does nothing when the device has no virtual disk service. Child devices are removed before
	/// the parent.
	/// </summary>
	internal static async Task RemoveDeviceAsync(System.Windows.Window owner, IChildDisposable device)
	{
		IVirtualDiskService service = device.GetVirtualDiskService();
		if (service == null)
		{
			return;
		}

		try
		{
			// TryTake removes each child from the collection, so each child is tried only once. A
			// child that is already gone (DriveNotFoundException) is skipped. Any other exception
			// leaves this method, after GC.Collect.
			while (device.Children.TryTake(out IChildDisposable child))
			{
				try
				{
					child.GetVirtualDiskService().RemoveDeviceSafe();
				}
				catch (DriveNotFoundException)
				{
				}
			}

			try
			{
				// Same sequence as RunAndReportAsync: a safe removal first, then a forced removal
				// only if the user answers Yes.
				await Task.Run(service.RemoveDeviceSafe);
				return;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionFormatter.Format(ex));
				if (System.Windows.MessageBox.Show(owner, string.Concat(ResourceStrings.GetString(-1978362242), ex.JoinMessages(), ResourceStrings.GetString(-1978362228)), ex.GetBaseException().GetType().Name, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.No) != System.Windows.MessageBoxResult.Yes)
				{
					return;
				}
			}

			try
			{
				await Task.Run(service.RemoveDevice);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ExceptionFormatter.Format(ex));
				System.Windows.MessageBox.Show(owner, ex.JoinMessages(), ex.GetBaseException().GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
			}
		}
		finally
		{
			GC.Collect();
		}
	}

	/// <summary>
	/// An unknown source size throws NotSupportedException before any dialog opens. If
	/// prepareSource is set and the preparation returns null, the method returns without copying.
	/// </summary>
	internal static async Task CopyDiskAsync(IWin32Window owner, string sourcePath, DiskDevice targetDevice, bool prepareSource)
	{
		using var disposables = new DisposableList();
		using var sourceDevice = new DiskDevice(sourcePath, FileAccess.Read);
		using var cancellation = new CancellationTokenSource();
		CancellationToken cancellationToken = cancellation.Token;

		long? diskSize = sourceDevice.DiskSize;
		if (!diskSize.HasValue)
		{
			throw new NotSupportedException(string.Concat(ResourceStrings.GetString(-1978342277), sourcePath, ResourceStrings.GetString(-1978342332)));
		}

		Stream sourceStream = sourceDevice.GetRawDiskStream();
		// The raw stream is rewound so the copy starts at sector 0.
		sourceStream.Position = 0L;

		if (prepareSource)
		{
			Stream stream = await Task.Run(() => PrepareSourceStreamAsync(sourceDevice, sourceStream, cancellationToken));
			if (stream == null)
			{
				return;
			}

			sourceStream = stream;
		}

		using var progress = new ProgressDialog();
		progress.SetTitle($"{ResourceStrings.GetString(-1978342224)}{sourceDevice.DevicePath}{ResourceStrings.GetString(-1978342271)}{targetDevice.DevicePath}{ResourceStrings.GetString(-1978399033)}");
		disposables.Add(progress);
		progress.ShowProgress(owner, cancellation);

		try
		{
			bool trimmed = false;
			// A null TrimEnabled counts as false, so no trim is attempted.
			if (targetDevice.TrimEnabled.GetValueOrDefault(false))
			{
				try
				{
					// The trim covers the whole target starting at offset 0, or the source size
					// when the target size is unknown. If it fails, the failure is logged and the
					// copy goes ahead untrimmed.
					long? targetSize = targetDevice.DiskSize;
					targetDevice.TrimRange(0L, (ulong)targetSize.GetValueOrDefault(diskSize.Value));
					// trimmed is set only when the trim covered the known target size. Otherwise
					// the zero-fill offer below can still be made.
					trimmed = targetSize.HasValue;
				}
				catch (Exception ex)
				{
					string trimMessage = string.Concat(ResourceStrings.GetString(-1978342255), targetDevice.DevicePath, ResourceStrings.GetString(-1978342158), ExceptionFormatter.Format(ex));
					WriteLog(trimMessage);
				}
			}

			var targetStream = targetDevice.GetRawDiskStream();
			// Progress is measured against the source size, not the target size.
			var completion = new CompletionPosition(diskSize.Value);
			Task copyTask = Task.Run(() => CopyStreamAsync(sourceStream, targetStream, completion, cancellationToken));

			string lastStatus = null;
			do
			{
				TimeSpan? remaining = completion.EstimatedTimeRemaining;
				string status = string.Concat(ResourceStrings.GetString(-1978342098), completion.PercentComplete.ToString(ResourceStrings.GetString(-1978381358)), ResourceStrings.GetString(-1978353970), remaining.HasValue ? TimeFormatter.Format(remaining.GetValueOrDefault()) : null);
				if (status != lastStatus)
				{
					lastStatus = status;
					progress.SetStatus(lastStatus);
				}

				await Task.WhenAny(Task.Delay(200), copyTask);
			}
			while (!copyTask.IsCompleted);

			// Rethrows a copy failure into the catch block. After a cancellation that block stays
			// silent.
			copyTask.GetAwaiter().GetResult();
			progress.SetStatus(ResourceStrings.GetString(-1978342142));

			long targetLength = targetStream.Length;
			// When the copy stops short of the end of the target, the user is offered a zero fill.
			// For example, with a 500 GB target, 200 GB copied and no trim, the prompt offers to
			// zero the remaining 300 GB.
			if (!trimmed && targetStream.Position < targetLength)
			{
				string question = string.Concat(ResourceStrings.GetString(-1978342022), sourceDevice.DevicePath, ResourceStrings.GetString(-1978342066), targetDevice.DevicePath, ResourceStrings.GetString(-1978342058), SizeFormatting.FormatBytes(targetLength - targetStream.Position), ResourceStrings.GetString(-1978341956));
				if (MessageBox.Show(progress, question, ResourceStrings.GetString(-1978395668), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// The zero stream is exactly as long as the bytes left after the current
					// position, so the fill ends at the end of the target.
					var zeroStream = new ZeroStream(targetLength - targetStream.Position);
					copyTask = Task.Run(() => CopyStreamAsync(zeroStream, targetStream, completion, cancellationToken));
					lastStatus = null;
					do
					{
						// This percentage divides completion.LengthComplete by the full target
						// length, not by the zero-fill length. For example, 250 GB out of 500 GB
						// shows 50.
						double percent = 100d * completion.LengthComplete / targetLength;
						string status = string.Concat(ResourceStrings.GetString(-1978341893), percent.ToString(ResourceStrings.GetString(-1978381358)), ResourceStrings.GetString(-1978363757));
						if (status != lastStatus)
						{
							lastStatus = status;
							progress.SetStatus(lastStatus);
						}

						await Task.WhenAny(Task.Delay(200), copyTask);
					}
					while (!copyTask.IsCompleted);

					copyTask.GetAwaiter().GetResult();
					progress.SetStatus(ResourceStrings.GetString(-1978341842));
				}
			}

			MessageBox.Show(progress, string.Concat(ResourceStrings.GetString(-1978342022), sourceDevice.DevicePath, ResourceStrings.GetString(-1978342066), targetDevice.DevicePath, ResourceStrings.GetString(-1978341887)), ResourceStrings.GetString(-1978395668), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		catch (Exception ex)
		{
			string message = ExceptionFormatter.Format(ex);
			Trace.WriteLine(message);
			if (!cancellationToken.IsCancellationRequested)
			{
				WriteLog(message);
				MessageBox.Show(progress, string.Concat(ResourceStrings.GetString(-1978341780), targetDevice.DevicePath, ResourceStrings.GetString(-1978395412), ex.JoinMessages(ResourceStrings.GetString(-1978354543))), ResourceStrings.GetString(-1978395668), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// The message is traced before the semaphore is awaited, so it reaches the trace even if the
	/// wait is cancelled. WaitAsync sits outside the try, so a cancelled wait never releases a slot
	/// it did not take.
	/// </summary>
	internal static async Task WriteLogAsync(string message, CancellationToken cancellationToken)
	{
		Trace.WriteLine(message);
		await LogSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
		try
		{
			try
			{
				// Each entry carries a local timestamp. A failed append is only traced, with the
				// exception type and the message, and is not rethrown.
				string entry = string.Concat(ResourceStrings.GetString(-1978345112), DateTime.Now.ToString(ResourceStrings.GetString(-1978394871)), ResourceStrings.GetString(-1978345104), message, ResourceStrings.GetString(-1978345104));
				await File.AppendAllTextAsync(LogFilePath, entry, cancellationToken).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Concat(ex.GetBaseException().GetType().Name, ResourceStrings.GetString(-1978345141), message));
			}
		}
		finally
		{
			LogSemaphore.Release();
		}
	}
}
