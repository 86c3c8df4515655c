/*
 * Images a physical disk or a volume/virtual disk and writes a text report while copying and
 * hashing its contents. ReportDeviceAsync and ReportVolumeAsync open the source and resolve its
 * size and geometry. They may ask the caller to confirm before going on, and can swap the plain
 * content stream for one built from collected extents. Both then hand off to SaveImageAsync.
 * ReportContext writes the report header, copies and hashes through CopyAndHashAsync with progress
 * and TransferStatistics, then writes the totals and hash values. CreateFixedVhdxStreamAsync
 * presents a raw stream as a fixed VHDX file without copying the data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Extensions;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils;
using DiscUtils.Ntfs;
using DiscUtils.Partitions;
using DiscUtils.Streams;
using LTRData.Extensions.Formatting;
using LTRData.Extensions.Native;
using SubStream = Ralverio.ImageMounter.IO.Streams.SubStream;

internal static partial class DiskImageHelpers
{
	private static int sequence;

	private static readonly Version minimumVersion;

	private static readonly Version fallbackVersion;

	private static readonly Version currentVersion;

	private static readonly Version latestVersion;

	private static readonly Assembly[] loadedAssemblies;

	private static readonly AttributeType[] ntfsAttributeTypes;

	private static readonly char[] trimChars;

	private static bool initialized;

	private static DisposableHandle imageState;

	private static readonly Lock syncLock;

	/// <summary>
	/// Offset 4096 with Length 8192 gives an EndOffset of 12288.
	/// </summary>
	public readonly record struct ImageExtent(long Offset, long Length, int Index, ReadOnlyMemory<byte> Data)
	{
		public long EndOffset { get; } = Offset + Length;
	}

	public sealed partial class TransferStatistics
	{
		private long totalBytes;

		private long elapsedTicks;
	}

	private sealed partial class ReportContext
	{
		public string SourcePath;

		public string SourceName;

		public long Length;

		public Geometry Geometry;

		public Dictionary<string, byte[]> Hashes;

		public Action<string> Logger;

		public StreamWriter Writer;

		public string DeviceName;

		public string VolumeLabel;

		public string Title;

		/// <summary>
		/// May be null when WriteReportAsync runs, which then creates one starting at 0.
		/// </summary>
		public CompletionPosition Progress;

		public Stream DataStream;

		public Stream SecondaryStream;

		public Stream ParityStream;

		/// <summary>
		/// Passed unchanged to CopyAndHashAsync together with the three streams.
		/// </summary>
		public List<ImageExtent> Extents;

		public bool VerifyHashes;

		public bool IncludeZeroes;

		public CancellationToken Cancel;

		/// <summary>
		/// The header is flushed before the copy starts, so it reaches the underlying stream before
		/// the long copy. The footer and the hash list are written only after CopyAndHashAsync has
		/// finished filling Hashes and the statistics.
		/// </summary>
		public async Task WriteReportAsync()
		{
			await Writer.WriteLineAsync(ResourceStrings.tds(114824944) + DeviceName).ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824898)}{Environment.MachineName}{ResourceStrings.tds(114921161)}{RuntimeInformation.OSDescription}{ResourceStrings.tds(114889956)}{RuntimeInformation.OSArchitecture}{ResourceStrings.tds(114824493)}{RuntimeInformation.FrameworkDescription}{ResourceStrings.tds(114889956)}{RuntimeInformation.ProcessArchitecture}").ConfigureAwait(false);

			if (string.IsNullOrWhiteSpace(VolumeLabel))
			{
				await Writer.WriteLineAsync(ResourceStrings.tds(114824505) + Title + ResourceStrings.tds(114900247)).ConfigureAwait(false);
			}
			else
			{
				await Writer.WriteLineAsync($"{ResourceStrings.tds(114824505)}{Title}{ResourceStrings.tds(114824460)}{VolumeLabel}{ResourceStrings.tds(114900247)}").ConfigureAwait(false);
			}

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824467)}{Length}{ResourceStrings.tds(114824549)}").ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824562)}{Geometry.BytesPerSector}{ResourceStrings.tds(114824539)}{Geometry.SectorsPerTrack}{ResourceStrings.tds(114824615)}{Geometry.HeadsPerCylinder}").ConfigureAwait(false);

			await Writer.WriteLineAsync().ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824581)}{DateTime.Now}").ConfigureAwait(false);

			await Writer.FlushAsync().ConfigureAwait(false);

			// Resetting and setting LengthTotal to the full Length makes progress run from zero
			// against the whole image, even when a CompletionPosition is reused.
			Progress ??= new CompletionPosition(0);

			Progress.Reset();
			Progress.LengthTotal = Length;

			// CopyAndHashAsync fills this object; BytesWritten, BytesSkipped and GetSkippedPercent
			// are read from it afterwards for the summary lines.
			var stats = new TransferStatistics();

			await CopyAndHashAsync(DataStream, SecondaryStream, ParityStream, Extents, Length, GetCopyBufferSize(), VerifyHashes, IncludeZeroes, Hashes, Progress, stats, Cancel).ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824680)}{DateTime.Now}").ConfigureAwait(false);

			await Writer.WriteLineAsync().ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824700)}{stats.BytesWritten}{ResourceStrings.tds(114913672)}{SizeFormatting.FormatBytes(stats.BytesWritten)}{ResourceStrings.tds(114899351)}").ConfigureAwait(false);

			await Writer.WriteLineAsync($"{ResourceStrings.tds(114824646)}{stats.BytesSkipped}{ResourceStrings.tds(114913672)}{SizeFormatting.FormatBytes(stats.BytesSkipped)}{ResourceStrings.tds(114824225)}{stats.GetSkippedPercent().ToString(ResourceStrings.tds(114912314))}{ResourceStrings.tds(114824251)}").ConfigureAwait(false);

			await Writer.WriteLineAsync().ConfigureAwait(false);

			await Writer.WriteLineAsync(ResourceStrings.tds(114824243)).ConfigureAwait(false);

			// A null hash value adds nothing to the concatenation, so only the key and the
			// separator are written.
			foreach (var hash in Hashes)
			{
				await Writer.WriteLineAsync(hash.Key + ResourceStrings.tds(114895999) + (hash.Value is null ? null : HexExtensions.ToHexString(hash.Value))).ConfigureAwait(false);
			}

			await Writer.WriteLineAsync().ConfigureAwait(false);

			await Writer.FlushAsync().ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Seeks and reads once. The result is true only when that single read filled the whole buffer
	/// and every byte is zero, so a short read returns false even if the bytes it got are zero.
	/// </summary>
	private static async Task<bool> IsZeroBlockAsync(Stream source, long position, Memory<byte> buffer, CancellationToken cancel)
	{
		source.Position = position;

		var read = await source.ReadAsync(buffer, cancel).ConfigureAwait(false);

		return read == buffer.Length && NativeCompareExtensions.IsBufferZero(buffer.Span);
	}

	private static async Task<Stream> CreateFixedVhdxStreamAsync(Stream stream, int bytesPerSector, CancellationToken cancel, Guid uniqueId)
	{
		// The 0xFFFFF mask gives the length modulo 1 MiB. For a length of 3,000,000 the tail is
		// 902,848, so 145,728 bytes of padding bring it to 3,145,728, which is exactly 3 MiB.
		var tail = stream.Length & 0xFFFFF;

		if (tail != 0)
		{
			// The padding and the combined stream follow the source's CanWrite. A writable source
			// gets a writable MemoryStream; a read-only one gets a ZeroStream.
			if (stream.CanWrite)
			{
				stream = new CombinedSeekStream(true, [stream, new MemoryStream(new byte[0x100000 - tail])]);
			}
			else
			{
				stream = new CombinedSeekStream(false, [stream, new DiscUtils.Streams.ZeroStream(0x100000 - tail)]);
			}
		}

		// The VHDX structures are built in this in-memory sparse stream; Ownership.None keeps the
		// disk from taking ownership of it.
		var sparseBuffer = new SparseMemoryStream();

		var disk = await DiscUtils.Vhdx.Disk.InitializeFixedAsync(sparseBuffer, Ownership.None, stream.Length, Geometry.FromCapacity(stream.Length, bytesPerSector), cancel).ConfigureAwait(false);

		// The caller's Guid is stamped on the first layer, so the generated image carries that
		// identifier.
		var layer = (DiscUtils.Vhdx.DiskImageFile)disk.Layers.First();

		layer.UniqueId = uniqueId;

		var result = stream.CanWrite
			? new CombinedSeekStream(true, [])
			: new CombinedSeekStream(false, []);

		// Each run maps a source position to an offset in the VHDX file. Any gap before the run is
		// filled from sparseBuffer at the same offsets, then the source bytes are appended. The
		// count is clipped to what remains of the source.
		foreach (var (position, offset, length) in EnumerateAllocatedRuns(disk))
		{
			if (result.Length < offset)
			{
				result.AddStream(new SubStream(sparseBuffer, result.Length, offset - result.Length));
			}

			var count = Math.Min(length, stream.Length - position);

			result.AddStream(new SubStream(stream, position, count));
		}

		// Appends the VHDX structures that follow the last data run, so the result is as long as
		// the full VHDX file.
		if (result.Length < sparseBuffer.Length)
		{
			result.AddStream(new SubStream(sparseBuffer, result.Length, sparseBuffer.Length - result.Length));
		}

		return result;
	}

	public static async Task ReportDeviceAsync(string path, Func<(string, string), bool> confirm, bool collectExtents, Action<string> logger, CompletionPosition progress, string label, string tag, string name, CancellationToken cancel)
	{
		using var resources = new DisposableList();

		// On Windows, a path that parses as hexadecimal is treated as a device number; for example
		// "1A" opens device 26. Any other path is opened as a DiskDevice. Both are opened
		// read-only.
		using var device = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
			&& uint.TryParse(path, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out var deviceNumber)
			? API.OpenDevice(deviceNumber, FileAccess.Read)
			: new DiskDevice(path, FileAccess.Read);

		var diskSize = device.DiskSize;
		var nativeGeometry = device.Geometry;

		if (!diskSize.HasValue || !nativeGeometry.HasValue)
		{
			throw new NotSupportedException(ResourceStrings.tds(114939235) + path + ResourceStrings.tds(114939254));
		}

		// Two volumes are enough to tell whether there is exactly one.
		var volumes = device.EnumerateDiskVolumes()?.Take(2).ToArray();

		var layout = device.DriveLayoutEx
			?? throw new NotSupportedException(ResourceStrings.tds(114821813) + path + ResourceStrings.tds(114900247));

		var partitions = layout.Partitions;

		// Only an MBR disk with one volume, exactly one boot partition, an active first partition,
		// no valid boot code and a particular directory in the volume root triggers the prompt.
		// Declining returns without saving anything.
		if (volumes is not null
			&& layout.DriveLayoutInformation.PartitionStyle == PARTITION_STYLE.MBR
			&& volumes.Length == 1
			&& partitions.LongCount(IsBootPartition) == 1
			&& partitions[0].MBR.BootIndicator
			&& !device.HasValidBootCode
			&& Directory.Exists(Path.Join(volumes[0], ResourceStrings.tds(114891885)))
			&& !confirm((ResourceStrings.tds(114821870), ResourceStrings.tds(114940851))))
		{
			return;
		}

		// Native geometry is converted to a DiscUtils Geometry; Cylinders is cast to int.
		var geometry = new Geometry((int)nativeGeometry.Value.Cylinders, nativeGeometry.Value.TracksPerCylinder, nativeGeometry.Value.SectorsPerTrack, nativeGeometry.Value.BytesPerSector);

		Stream stream = device.GetRawDiskStream();
		Stream? rawStream = null;
		List<ImageExtent>? extents = null;

		stream.Position = 0;

		// The raw stream is kept alongside, and the stream becomes one combined from the disk
		// extents, built on a thread-pool thread. The resources list keeps whatever that stream
		// depends on alive until this method returns. A null result throws.
		if (collectExtents)
		{
			rawStream = stream;
			extents = new List<ImageExtent>(1);

			stream = await Task.Run(() => CombineDiskExtentsAsync(device, resources, extents))
				?? throw new IOException(ResourceStrings.tds(114821563));
		}

		await SaveImageAsync(logger, progress, label, path, tag, name, device.StorageStandardProperties, diskSize.Value, geometry, stream, rawStream, extents, cancel).ConfigureAwait(false);
	}

	public static async Task ReportVolumeAsync(FileSystemParameters parameters, string path, Func<(string, string), bool> confirm, bool collectExtents, Action<string> logger, CompletionPosition progress, string label, string tag, CancellationToken cancel)
	{
		using var resources = new DisposableList();

		// Only paths with this prefix open a DiskDevice; otherwise device stays null and the path
		// is opened as a virtual disk.
		using var device = path.StartsWith(ResourceStrings.tds(114821613), StringComparison.Ordinal)
			? new DiskDevice(path, FileAccess.Read)
			: null;

		var diskSize = device?.DiskSize;

		var nativeGeometry = device?.Geometry;

		Geometry? geometry = nativeGeometry is { } native
			? new Geometry((int)native.Cylinders, native.TracksPerCylinder, native.SectorsPerTrack, native.BytesPerSector)
			: null;

		using var disk = device is not null
			? new DiscUtils.Raw.Disk(device.GetRawDiskStream(), Ownership.None, geometry)
			: DevioServiceFactory.GetDiscUtilsVirtualDisk(path, FileAccess.Read);

		// Falls back in order: the device's values, then the disk's, then a geometry derived from
		// the capacity alone.
		diskSize ??= disk.Capacity;

		geometry ??= disk.Geometry;

		geometry ??= Geometry.FromCapacity(diskSize.Value);

		Stream stream = disk.Content;
		Stream? rawStream = null;
		List<ImageExtent>? extents = null;

		// Mirrors the device check through DiscUtils: a single active BIOS partition, no valid
		// boot code, and the directory found in its first detected file system. The partition and
		// file system are opened during the check.
		if (!disk.HasValidBootCode()
			&& disk.Partitions is BiosPartitionTable partitionTable
			&& partitionTable.Count == 1
			&& disk.Partitions[0] is BiosPartitionInfo { IsActive: true } partition
			&& partition.Open() is { } partitionStream
			&& FileSystemManager.DetectFileSystems(partitionStream).FirstOrDefault() is { } fileSystemInfo
			&& fileSystemInfo.Open(partitionStream, parameters).DirectoryExists(ResourceStrings.tds(114891885))
			&& !confirm((ResourceStrings.tds(114821625), ResourceStrings.tds(114940851))))
		{
			return;
		}

		stream.Position = 0;

		if (collectExtents)
		{
			rawStream = stream;
			extents = new List<ImageExtent>(1);

			stream = await Task.Run(() => OpenVolumeExtentsStream(disk, resources, parameters, extents))
				?? throw new IOException(ResourceStrings.tds(114821563));
		}

		// Compared with ReportDeviceAsync, null goes where tag went, this method's tag goes where
		// name went, and no storage properties are passed.
		await SaveImageAsync(logger, progress, label, path, null, tag, null, diskSize.Value, geometry, stream, rawStream, extents, cancel).ConfigureAwait(false);
	}
}
