/*
 * Lets the user pick an input image, rescans for disks and processes each eligible one, then runs
 * a check on a path and dismounts a volume. ScanButton_Click rescans on a worker thread, then
 * handles all eligible disks concurrently behind a wait box. It closes the window only if that
 * disk phase succeeds. ChkdskRunner shares the cancellation token, the owner window and the
 * dismount registry between its check and dismount steps.
 */
using Ralverio.ImageMounter.Dialogs;
using Ralverio.ImageMounter.IO.Native;
using LTRData.Extensions.Formatting;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace App.Mounting;

public sealed partial class MountWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
{
	private async Task SelectAndResolveInputAsync(string filter)
	{
		// The guard comes first, so no dialog opens when the path provider is invalid.
		if (!AppPathProvider.IsValid)
		{
			DialogHelper.ShowNotConfigured(this);
			return;
		}
		try
		{
			var entry = DialogService.SelectInput(this, filter);
			// A null entry means nothing was selected, so nothing is resolved.
			if (entry != null)
			{
				await ResolveInputPathAsync(entry);
			}
		}
		catch (Exception ex)
		{
			// A cancellation anywhere in the exception chain, even wrapped, ends quietly with no
			// message.
			if (ex.Enumerate().OfType<OperationCanceledException>().Any())
			{
				return;
			}
			Trace.WriteLine(ExceptionFormatter.Format(ex));
			MessageBox.Show(this, ex.JoinMessages(), ResourceStrings.Get(-1978353793), MessageBoxButton.OK, MessageBoxImage.Warning);
		}
	}

	private async void ScanButton_Click(object sender, RoutedEventArgs e)
	{
		var failed = false;
		try
		{
			// A rescan failure is logged and shown, but the disk phase still runs afterwards.
			await Task.Run(ScanActions.Rescan);
		}
		catch (Exception ex)
		{
			ImageMountTasks.AppendLog(ExceptionFormatter.Format(ex));
			MessageBox.Show(this, string.Concat(ResourceStrings.Get(-1978348697), ex.JoinMessages()), ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Warning);
		}
		try
		{
			var disks = ImageMountTasks.GetDisks();
			if (disks.Length != 0)
			{
				Trace.WriteLine(ResourceStrings.Get(-1978348632));
				using (new AsyncMessageBox(ResourceStrings.Get(-1978374081)))
				{
					// Disks that fail IsDiskEligible are skipped, and all remaining disks are
					// processed at once.
					await Task.WhenAll(disks.Where(IsDiskEligible).Select(ProcessDiskAsync));
				}
			}
		}
		catch (Exception ex)
		{
			failed = true;
			ImageMountTasks.AppendLog(ExceptionFormatter.Format(ex));
			MessageBox.Show(this, string.Concat(ResourceStrings.Get(-1978348672), ex.JoinMessages()), ex.GetBaseException().GetType().Name, MessageBoxButton.OK, MessageBoxImage.Warning);
		}
		// Only a failure in the disk phase keeps the window open, with its controls disabled and
		// its state refreshed.
		if (failed)
		{
			SetControlsEnabled(false);
			RefreshState();
			return;
		}
		MarkCompleted(true);
		Close();
	}

	private sealed partial class ChkdskRunner
	{
		internal async Task<(string, int)> RunChkdskAsync(string path)
		{
			string text = string.Concat(ResourceStrings.Get(-1978366609), path);
			Trace.WriteLine(text);
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				int result = 0;
				// The check makes at most six attempts and retries only while the result is 1. For
				// example, results 1, 1, 0 stop after the third attempt and return 0.
				for (int attempt = 0; attempt < 6; attempt++)
				{
					cancellationToken.ThrowIfCancellationRequested();
					result = await NativeFileIO.ChkdskAsync(path, true);
					if (result != 1)
					{
						break;
					}
				}
				return (path, result);
			}
			catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
			{
				string text2 = ex.JoinMessages();
				ImageMountTasks.AppendLog(string.Concat(ResourceStrings.Get(-1978366641), path, ResourceStrings.Get(-1978395664), text2));
				System.Windows.Forms.MessageBox.Show(dialogOwner, text2, ResourceStrings.Get(-1978395668), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				// The caller gets the exception's HResult in place of a check result.
				return (path, ex.HResult);
			}
		}

		internal async Task DismountAsync()
		{
			// Only the first call gets past this exchange, and later or concurrent calls return at
			// once.
			if (Interlocked.Exchange(ref dismountStarted, 1) == 1)
			{
				return;
			}
			using (volume)
			{
				try
				{
					ManagementObjectHelper.Refresh(volume.ManagementObject);
					// The forced dismount runs only when the refreshed drive type is not 3, and it
					// gets its own 10-second timeout.
					if (volume.DriveType != 3)
					{
						string text = string.Concat(ResourceStrings.Get(-1978366528), volumeName, ResourceStrings.Get(-1978381316));
						Trace.WriteLine(text);
						using (var timeoutSource = new CancellationTokenSource(TimeSpan.FromSeconds(10.0)))
						{
							uint result = await AsyncHelper.RunVolumeOperationAsync(volume, VolumeFlags.ForceDismount, null, timeoutSource.Token).ConfigureAwait(continueOnCapturedContext: false);
							if (result != 0)
							{
								Trace.WriteLine(string.Concat(ResourceStrings.Get(-1978366528), volumeName, ResourceStrings.Get(-1978391681), result.ToString(ResourceStrings.Get(-1978391719)), ResourceStrings.Get(-1978399033)));
							}
						}
					}
				}
				catch (Exception ex)
				{
					string message = string.Concat(ResourceStrings.Get(-1978366429), volumeName, ResourceStrings.Get(-1978366453), ex.JoinMessages());
					Trace.WriteLine(message);
					// ConfigureAwait(false) can leave this code off the UI thread, so the error
					// box is shown through the owner's Dispatcher.
					owner.Dispatcher.Invoke(() => ShowPrepareError(message));
				}
				// The second volume operation runs even if the forced step failed or was skipped.
				try
				{
					Trace.WriteLine(string.Concat(ResourceStrings.Get(-1978366373), volumeName, ResourceStrings.Get(-1978381316)));
					using (var timeoutSource = new CancellationTokenSource(TimeSpan.FromSeconds(10L)))
					{
						uint result = await AsyncHelper.RunVolumeOperationAsync(volume, null, timeoutSource.Token).ConfigureAwait(continueOnCapturedContext: false);
						if (result != 0)
						{
							Trace.WriteLine(string.Concat(ResourceStrings.Get(-1978366373), volumeName, ResourceStrings.Get(-1978391681), result.ToString(ResourceStrings.Get(-1978391719)), ResourceStrings.Get(-1978399033)));
						}
					}
				}
				catch (Exception ex)
				{
					string message = string.Concat(ResourceStrings.Get(-1978366429), volumeName, ResourceStrings.Get(-1978366278), ex.JoinMessages());
					Trace.WriteLine(message);
					owner.Dispatcher.Invoke(() => ShowDismountError(message));
				}
			}
			// Registry removal, refresh and callback run after the volume is disposed, whatever
			// the two steps returned.
			dismountRegistry.PendingDismounts.TryRemove(new Guid(volume.VolumeGuid), out DismountTask _);
			Trace.WriteLine(string.Concat(ResourceStrings.Get(-1978366429), volumeName, ResourceStrings.Get(-1978366268)));
			owner.RefreshState();
			onDismounted?.Invoke();
		}
	}
}
