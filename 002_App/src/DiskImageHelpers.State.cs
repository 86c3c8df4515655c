using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.Devio.Server.SpecializedProviders;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils;
using DiscUtils.Partitions;
using DiscUtils.Streams;

/// <summary>
/// The start methods and state of the iterators and async methods whose bodies stand in
/// DiskImageHelpers.StateMachines.cs.
/// </summary>
internal static partial class DiskImageHelpers
{
	/// <summary>
	/// Block size of the copy and hash loop, and so the granularity at which zero blocks are
	/// skipped.
	/// </summary>
	private static int GetCopyBufferSize() => 1 << 20;

	private static bool IsBootPartition(PARTITION_INFORMATION_EX partition) => partition.MBR.BootIndicator;

	/// <summary>
	/// True when the range lies inside one of the volume extents and every cluster it touches is
	/// free in that volume's allocation bitmap (Index holds the cluster size).
	/// </summary>
	internal static bool IsRangeInExtents(IReadOnlyCollection<ImageExtent> extents, long offset, int count)
	{
		foreach (var extent in extents)
		{
			if (offset < extent.Offset || offset + count > extent.EndOffset || extent.Index <= 0)
			{
				continue;
			}

			var bitmap = extent.Data.Span;
			var last = (offset + count - 1 - extent.Offset) / extent.Index;

			for (var cluster = (offset - extent.Offset) / extent.Index; cluster <= last; cluster++)
			{
				if (cluster >= bitmap.Length * 8L || (bitmap[(int)(cluster >> 3)] & (1 << (int)(cluster & 7))) != 0)
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Allocated runs of a dynamic VHDX as (disk offset, file offset, length).
	/// </summary>
	private static IEnumerable<(long, long, long)> EnumerateAllocatedRuns(VirtualDisk disk) => new SparseBlockEnumerator(-2) { disk = disk };

	/// <summary>
	/// Copies stream up to offset into source in blocks of count bytes, hashing each block with
	/// every algorithm named in hashes.
	/// </summary>
	internal static Task CopyAndHashAsync(Stream stream, Stream source, Stream destination, IReadOnlyCollection<ImageExtent> extents, long offset, int count, bool verify, bool isPartial, Dictionary<string, byte[]> hashes, CompletionPosition progress, TransferStatistics stats, CancellationToken cancel)
	{
		var machine = new ComputeHashStateMachine
		{
			Builder = AsyncTaskMethodBuilder.Create(),
			Stream = stream,
			Source = source,
			Destination = destination,
			Extents = extents,
			Offset = offset,
			Count = count,
			Verify = verify,
			IsPartial = isPartial,
			Hashes = hashes,
			Progress = progress,
			Stats = stats,
			Cancel = cancel,
			State = -1
		};
		machine.Builder.Start(ref machine);
		return machine.Builder.Task;
	}

	/// <summary>
	/// Saves source as the image file path, its format chosen by the extension, and writes the
	/// text report beside it.
	/// </summary>
	private static Task SaveImageAsync(Action<string> logger, CompletionPosition progress, string path, string label, string tag, string name, StorageStandardProperties? storageProperties, long length, Geometry geometry, Stream source, Stream target, List<ImageExtent> extents, CancellationToken cancel)
	{
		var machine = new ImageOpenMachine
		{
			Builder = AsyncTaskMethodBuilder.Create(),
			Logger = logger,
			Progress = progress,
			Path = path,
			Label = label,
			Tag = tag,
			Name = name,
			StorageProperties = storageProperties,
			Length = length,
			Geometry = geometry,
			Source = source,
			Target = target,
			Extents = extents,
			Cancel = cancel,
			State = -1
		};
		machine.Builder.Start(ref machine);
		return machine.Builder.Task;
	}

	/// <summary>
	/// The disk's raw stream with its unlocked BitLocker volumes read through their volume
	/// devices, so their content is plain.
	/// </summary>
	private static Task<Stream> CombineDiskExtentsAsync(DiskDevice device, DisposableList resources, List<ImageExtent> extents)
	{
		var machine = new DiskCombineMachine
		{
			Builder = AsyncTaskMethodBuilder<Stream>.Create(),
			Device = device,
			Resources = resources,
			AllocationExtents = extents,
			State = -1
		};
		machine.Builder.Start(ref machine);
		return machine.Builder.Task;
	}

	/// <summary>
	/// The image counterpart of CombineDiskExtentsAsync: DiscUtils reads an image's partitions as
	/// parts of its content, so the content itself.
	/// </summary>
	private static Stream OpenVolumeExtentsStream(VirtualDisk disk, DisposableList resources, FileSystemParameters parameters, List<ImageExtent> extents) => disk.Content;

	public sealed partial class TransferStatistics
	{
		public long BytesWritten { get => totalBytes; set => totalBytes = value; }

		public long BytesSkipped { get; set; }

		/// <summary>
		/// Skipped bytes in percent of all bytes copied.
		/// </summary>
		public double GetSkippedPercent() => BytesWritten + BytesSkipped == 0 ? 0d : BytesSkipped * 100d / (BytesWritten + BytesSkipped);
	}

	private sealed partial class ReportContext
	{
		/// <summary>
		/// A new dynamic virtual disk of the format that the extension names.
		/// </summary>
		public VirtualDisk OpenVirtualDisk() =>
			VirtualDisk.CreateDisk(SourcePath, "dynamic", SourceName, Length, Geometry, null)
			?? throw new NotSupportedException(SourcePath);

		public FileStream OpenRawFile() => new(SourceName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
	}

	private sealed class EwfContext
	{
		public ReportContext Report;

		public DevioProviderLibEwf EwfProvider;

		/// <summary>
		/// Stores the finished hashes in the image before it is closed.
		/// </summary>
		internal void OnFinishing(object sender, EventArgs e)
		{
			foreach (var hash in Report.Hashes)
			{
				if (hash.Value is not null)
				{
					EwfProvider.SetHashValue(hash.Key.ToLowerInvariant(), Convert.ToHexStringLower(hash.Value));
				}
			}
		}
	}

	private sealed class HashContext
	{
		public byte[] Buffer;

		public int Count;

		public Action<HashAlgorithm> HashConfigure;

		internal void HashBuffer(HashAlgorithm algorithm) => algorithm.TransformBlock(Buffer, 0, Count, null, 0);
	}

	private sealed class DiskFilter
	{
		public DiskDevice Disk;

		public Func<(DiskDevice, DISK_EXTENT), bool> Predicate;

		private uint? diskNumber;

		/// <summary>
		/// Extents that lie on the disk being read.
		/// </summary>
		internal bool Matches((DiskDevice, DISK_EXTENT) pair) =>
			pair.Item2.DiskNumber == (diskNumber ??= NativeFileIO.GetStorageDeviceNumber(Disk.DevicePath));
	}

	private sealed class LinqCache
	{
		public static readonly LinqCache Instance = new();

		public static Func<DiskDevice, IEnumerable<DISK_EXTENT>> GetDiskExtents;

		public static Func<DiskDevice, DISK_EXTENT, (DiskDevice, DISK_EXTENT)> PairWithExtent;

		public static Func<(DiskDevice, DISK_EXTENT), long> GetExtentLength;

		public static Func<(DiskDevice, DISK_EXTENT), (DISK_EXTENT, DiskDevice)> SelectExtentDevice;

		internal IEnumerable<DISK_EXTENT> EnumerateExtents(DiskDevice device) => device.VolumeDiskExtents;

		internal (DiskDevice, DISK_EXTENT) CreatePair(DiskDevice device, DISK_EXTENT extent) => (device, extent);

		internal long GetOffset((DiskDevice, DISK_EXTENT) pair) => pair.Item2.StartingOffset;

		internal (DISK_EXTENT, DiskDevice) ToExtentTuple((DiskDevice, DISK_EXTENT) pair) => (pair.Item2, pair.Item1);
	}
}
