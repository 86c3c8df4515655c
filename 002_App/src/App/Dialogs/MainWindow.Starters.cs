using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using LorreVan.Utils.ViewClass;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;

namespace App.Dialogs;

// The starters of the jobs whose own starting code is lost, each put on a menu item (README).
partial class MainWindow
{
	// The saved password and key files, kept while the program runs.
	private readonly SortableBindingList<PasswordFile> passwordFiles = new();

	// The host's virtual machines, as rows of the pick list. The host's own computer system has
	// no Guid for its name and is left out.
	private static List<VMItem> ListVirtualMachines()
	{
		var items = new List<VMItem>();

		foreach (var machine in WmiInstanceWrapper.GetInstances(WmiDiskHelper.GetScope(null), null))
		{
			using (machine)
			{
				if (Guid.TryParse(machine.Name, out var id))
				{
					var item = new VMItem { VirtualMachine = machine.ElementName, State = machine.EnabledState.ToString(CultureInfo.InvariantCulture), RunningTime = machine.OnTime, Created = machine.InstallDate };
					item.SetId(id);
					items.Add(item);
				}
			}
		}

		return items;
	}

	// The shadow copies that the selected disk's volumes hold are read from their stores and
	// listed; the chosen ones are mounted with the chosen access.
	private async void MountShadowCopies()
	{
		var entry = new VmEntryClosure { disk = EnumerateSelectedDevices().FirstOrDefault(), window = this };

		if (entry.disk?.Volumes == null)
		{
			return;
		}

		var host = entry.disk.ServiceListItem as VirtualDiskHost;
		var session = new MountSessionClosure { vmEntryClosure = entry, disks = new SortableBindingList<VSCMountItem>() };
		var service = new ServiceClosure { virtualDiskService = host?.GetVirtualDiskService(), serviceInfo = session };

		try
		{
			using (session.cancellationSource = new CancellationTokenSource())
			{
				using (var progress = new MainForm2())
				{
					progress.ShowProgress(this, session.cancellationSource);

					foreach (var path in entry.disk.Volumes)
					{
						progress.SetStatus(path);
						session.disks.AddRange2(await Task.Run(new PathMountClosure { path = path, serviceClosure = service }.ListShadowCopies, session.cancellationSource.Token));
					}
				}

				var dialog = new MountItemsWindow { Owner = this };
				dialog.BindItems(session.disks);
				dialog.SetModeOneVisible(true);

				if (dialog.ShowDialog() != true)
				{
					return;
				}

				var access = dialog.GetSelectedAccess();
				session.flagC = access == DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;

				using (var progress = new MainForm2())
				{
					progress.ShowProgress(this, session.cancellationSource);

					// The file systems of each chosen snapshot are mounted read-only under the disk.
					// LoadPathAsync, the mount that waits for the driver's mount point, is not taken:
					// the file-system driver's stand-in gives none.
					foreach (var item in session.disks.Where(entry.mountItemFilter ??= row => row.Selected).ToArray())
					{
						progress.SetStatus(item.ToString());
						await MountVscItemAsync(session.flagC, item, host, item.OriginalVolumeName, session.cancellationSource.Token, progress);
					}
				}
			}
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			SignalListRefresh();
		}
	}

	// A virtual machine is made from the selected disk and started: the disk is prepared, the
	// machine defined with the disk as its first drive, and the host's program for it launched;
	// when that program ends the machine is stopped and removed (MountContext.LaunchProcesses).
	// The dialog that chose the machine's settings is lost: the prepared defaults are taken.
	private async void RunVirtualMachine()
	{
		var context = new MountContext { Owner = this, Disk = EnumerateSelectedDevices().FirstOrDefault() };

		if (context.Disk == null)
		{
			return;
		}

		try
		{
			var options = await PrepareVirtualMachineAsync(context.Disk);

			if (options == null)
			{
				return;
			}

			context.Host = new Session2(options, new Session2Options(null), options.NestedVirtualization, false, false, null);
			context.DeviceContext = options.Service;
			context.Scope = WmiDiskHelper.GetScope(null);
			context.ServiceName = Path.GetFileNameWithoutExtension(options.Service.GetImagePath()) ?? context.Disk.DeviceName;
			// A quarter of this machine's memory, in MiB, and all its processors.
			context.Offset = (long)(CimSessionHolder.GetMemorySize() >> 12);
			context.Index = Environment.ProcessorCount;
			context.Settings = WmiDiskHelper.GetSwitches(context.Scope).FirstOrDefault(virtualSwitch => string.Equals(virtualSwitch.Name, options.DefaultSwitch, StringComparison.OrdinalIgnoreCase));

			// A disk with a GUID partition table starts in a second-generation machine, on its
			// SCSI controller; others in the first, on its IDE controller. A disk passed through
			// must be offline on this machine.
			using (var device = new DiskDevice(context.Disk.DevicePath, FileAccess.ReadWrite))
			{
				context.ImageFile = device.DriveLayoutEx?.DriveLayoutInformation.PartitionStyle == PARTITION_STYLE.GPT ? ConnectMode.G2 : ConnectMode.G1;

				if (!options.UseDifferencingDisk)
				{
					device.DiskPolicyOffline = true;
				}
			}

			context.VolumeName = ResourceStrings.tds(context.ImageFile == ConnectMode.G1 ? 114926115 : 114925987);

			using (context.Cancellation = new CancellationTokenSource())
			using (context.Reporter = new MainForm2())
			{
				context.Token = context.Cancellation.Token;
				context.Handler = WmiOperations.CreateJobPoller(new BatchContext { session = context.Reporter }.ymn, 200);
				context.Reporter.SetCaption(context.ServiceName);
				context.Reporter.ShowProgress(this, context.Cancellation);

				await context.PrepareVolumeAsync();

				context.DeviceContext.Sessions[new Guid(context.Volume.Name)] = context.Host;

				if (options.UseDifferencingDisk)
				{
					context.TargetPath = Path.Join(Path.GetTempPath(), context.Volume.Name + ".vhdx");
					await CreateDifferencingDiskAsync(options.Service.GetImagePath(), Task.FromResult(0u), new DiskOfflineState { errorClosure = context });
				}
				else
				{
					await WmiOperations.AttachByNumberAsync(context.Volume, context.VolumeName, 0, 0, options.DeviceNumber, context.Handler, context.Token);
				}

				await context.ReorderAndApplyAsync();
				await WmiOperations.ApplyProviderAsync(context.Volume, ProviderType2.Running, context.Handler, context.Token);
			}

			context.LaunchProcesses();
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			SignalListRefresh();
		}
	}

	// The saved password and key files: added from the template, added, or edited.
	private void EditPasswordFiles()
	{
		var context = new ReloadContext { Owner = this, Model = CreateOwnedDialog<PasswordFile>(), Collection = passwordFiles };
		context.Model.SetItems(context.Collection);
		context.FirstButton = context.Model.AddButton("Add from template");
		context.FirstButton.Click += context.AddFromTemplate;
		context.SecondButton = context.Model.AddButton("Add");
		context.SecondButton.Click += context.AddNew;
		context.ThirdButton = context.Model.AddButton("Edit");
		context.ThirdButton.Click += context.EditSelected;
		context.Model.ShowDialog();
	}

	// A snapshot read from its store is opened through its stream; one that this machine serves,
	// by its object name.
	private static DiscUtils.VirtualDisk OpenSnapshot(VSCMountItem item) => item.OpenAsStream is { } open
		? new DiscUtils.Raw.Disk(open(), DiscUtils.Streams.Ownership.Dispose)
		: DevioServiceFactory.GetDiscUtilsVirtualDisk(item.SnapshotDeviceObject, FileAccess.Read);
}
