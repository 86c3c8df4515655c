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
					var item = new VMItem { VirtualMachine = machine.ElementName, State = machine.acal.ToString(CultureInfo.InvariantCulture), RunningTime = machine.OnTime, Created = machine.InstallDate };
					item.SetId(id);
					items.Add(item);
				}
			}
		}

		return items;
	}
}
