/*
 * MountAsync runs a fixed chain of awaited calls, passing state through fields of yfi and yfk. It
 * reads four settings objects from BootConfigStore for yfi, sets values on them according to
 * checks on yfk.xxq, and submits them together through AsyncHelper.ofh. It can then write a string
 * built from yfk.xyd into the first image file settings entry. Next it fetches device info, plus
 * image info in AccessMode.G1, and if yfk.xyf is set, applies it using a path taken from one of
 * those. Two final calls on yfk.xye finish the sequence, and every await uses
 * ConfigureAwait(false).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Ralverio.ImageMounter.IO.Native;

namespace App.Mounting;

public sealed partial class MountWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window, IComponentConnector, IStyleConnector
{
	private sealed partial class DeviceAttachContext
	{
		internal async Task MountAsync()
		{
			// Both yfi fields are assigned before yfi reaches ofh and the BootConfigStore reads
			// below.
			yfi.afgw = false;
			yfi.afhe = axa.ToggleState.Disable;
			await AsyncHelper.ofh(yfi, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			ImageObject imageObject = BootConfigStore.ahqs(yfi);
			ImageSettings imageSettings = BootConfigStore.ahqp(yfi);
			DeviceSettings deviceSettings = BootConfigStore.ahqr(yfi);
			global::MountSettings mountSettings = BootConfigStore.ahqq(yfi);
			if (yfk.xxq.wah())
			{
				imageObject.abcn[ResourceStrings.pka(-1978366014)] = true;
			}
			// All three must hold: a 64-bit process, host CET support, and a non-null aece list
			// with at least one I386 entry; a null list skips the flag.
			if (RuntimeInformation.ProcessArchitecture == Architecture.X64 && NativeStruct.HostCpuSupportsCet && yfk.xxq.agat.aece != null && Enumerable.Any<(string, IMAGE_FILE_MACHINE, Version)>(yfk.xxq.agat.aece, ((string X, IMAGE_FILE_MACHINE Y, Version Z) machine) => machine.Y == IMAGE_FILE_MACHINE.I386))
			{
				imageObject.abcn[ResourceStrings.pka(-1978367943)] = true;
			}
			// The same key gets 2 when ajdn is true and 3 otherwise, while mountSettings below
			// uses the reverse pairing keyed on ajdo having a value.
			if (yfk.xxq.ajdn())
			{
				// imageSettings may be null, so it is written and submitted only when present; the
				// other three are used unguarded.
				if (imageSettings != null)
				{
					imageSettings.aamd[ResourceStrings.pka(-1978367972)] = 2;
				}
				deviceSettings.adds[ResourceStrings.pka(-1978367972)] = 2;
			}
			else
			{
				if (imageSettings != null)
				{
					imageSettings.aamd[ResourceStrings.pka(-1978367972)] = 3;
				}
				deviceSettings.adds[ResourceStrings.pka(-1978367972)] = 3;
			}
			if (yfk.xxq.ajdo().HasValue)
			{
				mountSettings.acqv[ResourceStrings.pka(-1978367972)] = 3;
			}
			else
			{
				mountSettings.acqv[ResourceStrings.pka(-1978367972)] = 2;
			}
			List<ManagementBaseObject> list = new List<ManagementBaseObject> { imageObject.abcn, deviceSettings.adds, mountSettings.acqv };
			if (imageSettings != null)
			{
				list.Add(imageSettings.aamd);
			}
			await AsyncHelper.ofh(yfk.xxw, list.ToArray(), yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			if (yfk.xxq.waf())
			{
				yfk.xyc = ResourceStrings.pka(-1978367895) + yfk.xyd;
				// Indexing [0] takes the first entry, so an empty result throws here.
				ImageFileSettings imageFileSettings = BootConfigStore.ahql(yfk.xye)[0];
				imageFileSettings.abro[ResourceStrings.pka(-1978367885)] = new string[1] { yfk.xyc };
				await AsyncHelper.ofh(yfk.xxw, new ManagementBaseObject[1] { imageFileSettings.abro }, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			}
			Trace.WriteLine(ResourceStrings.pka(-1978367934));
			DeviceInfo deviceInfo = await AsyncHelper.aibc(yfk.xye, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			ImageInfo imageInfo = null;
			// Outside G1, imageInfo stays null, which sends the branch below to the deviceInfo
			// path.
			if (yfk.xxy == AccessMode.G1)
			{
				Trace.WriteLine(ResourceStrings.pka(-1978367826));
				imageInfo = await AsyncHelper.aibd(yfk.xye, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			}
			if (yfk.xyf != null)
			{
				ManagementPath managementPath;
				if (imageInfo != null && yfk.xxq.agat.aeby != null)
				{
					Trace.WriteLine(ResourceStrings.pka(-1978367821) + yfk.xyf.adqc);
					managementPath = imageInfo.teb();
				}
				else
				{
					Trace.WriteLine(ResourceStrings.pka(-1978367766) + yfk.xyf.adqc);
					managementPath = deviceInfo.sqz();
				}
				Trace.WriteLine(ResourceStrings.pka(-1978367804));
				await AsyncHelper.ofh(yfk.xye, managementPath, yfk.xyf, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			}
			Trace.WriteLine(ResourceStrings.pka(-1978367702));
			await AsyncHelper.aibb(yfk.xye, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
			await AsyncHelper.ofh(yfk.xye, yfk.xyg, 1, (int?)1, ResourceStrings.pka(-1978367735), (string)null, yfk.xyb, yfk.xxs).ConfigureAwait(continueOnCapturedContext: false);
		}
	}
}
