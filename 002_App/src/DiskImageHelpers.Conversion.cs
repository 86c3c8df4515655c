using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.Devio.Client;
using Ralverio.ImageMounter.Devio.Server.SpecializedProviders;
using Ralverio.ImageMounter.IO.Devices;
using DiscUtils;
using DiscUtils.Iso9660;
using DiscUtils.Ntfs;
using DiscUtils.Streams;
using DiscUtils.Vhdx;
using DiscUtils.Wim;
using LTRData.Extensions.Formatting;
using LTRData.Extensions.Native;

internal static partial class DiskImageHelpers
{
	private sealed partial class VolumeEnumerator : IEnumerable<ValueTuple<string, Stream, IFileSystem>>, IEnumerable, IEnumerator<ValueTuple<string, Stream, IFileSystem>>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public VolumeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			var result = false;
			var completed = false;
			try
			{
				switch (state)
				{
					case 0:
						state = -1;
						count = 0;
						state = -3;
						// Yields a single item: the file system built from source, with a null
						// name and stream. Freeze runs only after all entries are added, and the
						// next MoveNext runs Cleanup and ends.
						var fileSystem = DiskImageHelpers.CreateVirtualFileSystem(fileSystemOptions, (Stream)null);
						DiskImageHelpers.AddFileSystemEntries(source, fileSystem, filter, streams, progress, log, cancellationToken);
						fileSystem.Freeze();
						count++;
						current = new ValueTuple<string, Stream, IFileSystem>(null, null, fileSystem);
						state = 1;
						result = true;
						break;
					case 1:
						state = -3;
						Cleanup();
						break;
				}

				completed = true;
			}
			finally
			{
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}

			return result;
		}
	}

	private sealed partial class WimImageEnumerator : IEnumerable<WimFileSystem>, IEnumerable, IEnumerator<WimFileSystem>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public WimImageEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					// The WIM file is opened on the first MoveNext, not at construction. Images
					// are yielded from index 0 to ImageCount - 1, so a file with no images yields
					// nothing.
					wimFile = new WimFile(File.OpenRead(path));
					index = 0;
					break;
				case 1:
					state = -1;
					index++;
					break;
				default:
					return false;
			}

			if (index < wimFile.ImageCount)
			{
				current = wimFile.GetImage(index);
				state = 1;
				return true;
			}

			return false;
		}
	}

	private sealed partial class IsoBuildEnumerator : IEnumerable<KeyValuePair<string, CDBuilder>>, IEnumerable, IEnumerator<KeyValuePair<string, CDBuilder>>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public IsoBuildEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			var result = false;
			var completed = false;
			try
			{
				switch (state)
				{
					case 0:
						state = -1;
						modified = false;
						images = DiskImageHelpers.EnumerateWimImages(options.SourceFile.FullName).GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
				}

				if (images.MoveNext())
				{
					WimFileSystem image = images.Current;
					cancellationToken.ThrowIfCancellationRequested();
					CDBuilder cdBuilder = DiskImageHelpers.CreateCdBuilder(image.VolumeLabel);
					// Each image gets its own stream map, while modified is shared across all
					// images.
					DiskImageHelpers.AddDirectoryEntries(cdBuilder, image.Root, new Dictionary<long, Stream>(), ref modified, filter, log, cancellationToken);
					if (!string.IsNullOrWhiteSpace(options.GetBootImagePath()))
					{
						log.Invoke(ResourceStrings.GetString(114833638));
						// The boot image file is opened again for each image, so each builder
						// holds its own stream.
						cdBuilder.SetBootImage(File.OpenRead(options.GetBootImagePath()), options.GetBootEmulation(), 0);
					}
					current = new KeyValuePair<string, CDBuilder>(image.VolumeLabel, cdBuilder);
					state = 1;
					result = true;
				}
				else
				{
					DisposeImages();
					images = null;
				}

				completed = true;
			}
			finally
			{
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}

			return result;
		}
	}

	private sealed partial class PendingItemEnumerator : IEnumerable<DiskServiceKey>, IEnumerable, IEnumerator<DiskServiceKey>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public PendingItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}
	}

	private sealed partial class ExtentEnumerator : IEnumerable<DiskImageRecord>, IEnumerable, IEnumerator<DiskImageRecord>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public ExtentEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}
	}

	private sealed partial class CdBuildImageEnumerator : IEnumerable<KeyValuePair<string, CDBuilder>>, IEnumerable, IEnumerator<KeyValuePair<string, CDBuilder>>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public CdBuildImageEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			var result = false;
			var completed = false;
			try
			{
				switch (state)
				{
					case 0:
						state = -1;
						count = 0;
						state = -3;
						// Yields one builder with a null key. Here the boot image is set before
						// the entries are added.
						CDBuilder cdBuilder = DiskImageHelpers.CreateCdBuilder(source.GetVolumeLabel());
						if (!string.IsNullOrWhiteSpace(options.GetBootImagePath()))
						{
							log.Invoke(ResourceStrings.GetString(114833638));
							cdBuilder.SetBootImage(File.OpenRead(options.GetBootImagePath()), options.GetBootEmulation(), 0);
						}
						DiskImageHelpers.AddFileSystemEntries(source, cdBuilder, filter, streams, progress, log, cancellationToken);
						count++;
						current = new KeyValuePair<string, CDBuilder>(null, cdBuilder);
						state = 1;
						result = true;
						break;
					case 1:
						state = -3;
						Cleanup();
						break;
				}

				completed = true;
			}
			finally
			{
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}

			return result;
		}
	}
}
