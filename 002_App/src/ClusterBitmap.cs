/*
 * Reconstructs past views of a volume from a chain of snapshot stores laid over the live volume.
 * Open turns each store into a layer and links the layers in order through Parent and Child, with
 * Depth counting up from zero. SnapshotStream widens byte reads to 16 KB blocks and calls
 * ReadBlocksAsync. ReadBlocksAsync resolves each block from this layer's descriptors, from later
 * layers through Child, or from the live volume. All reads share the caller's volume stream and
 * move its Position.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LTRData.Extensions.Buffers;

internal sealed record ClusterBitmap(FileEntry Header, LookupKey2 Footer, Context Geometry, IReadOnlyDictionary<long, IReadOnlyCollection<DiskExtent2>> BlockMap, IReadOnlyDictionary<long, DiskExtent2> ChunkIndex, byte[] AllocationBitmap, ClusterBitmap Parent, ClusterBitmap Child)
{
	/// <summary>
	/// Must stay a power of two, since offsets are aligned with the mask ChunkSize - 1 and clusters
	/// are found by shifting 14 bits.
	/// </summary>
	private const int ChunkSize = 16384;

	/// <summary>
	/// Given a setter so that a later layer's constructor can attach itself here.
	/// </summary>
	public ClusterBitmap Child { get; set; } = Child;

	public int Depth { get; }

	public ClusterBitmap(FileEntry header, LookupKey2 footer, Context geometry, IReadOnlyDictionary<long, IReadOnlyCollection<DiskExtent2>> blockMap, IReadOnlyDictionary<long, DiskExtent2> chunkIndex, byte[] allocationBitmap, ClusterBitmap parent)
		: this(header, footer, geometry, blockMap, chunkIndex, allocationBitmap, parent, null)
	{
		// A first layer keeps Depth 0; each later one is one deeper and becomes its parent's
		// Child, which lets reads fall through to it.
		if (parent != null)
		{
			parent.Child = this;
			Depth = parent.Depth + 1;
		}
	}

	public override string ToString()
	{
		return Header.GetSnapshot().ShadowCopyIdentifier.ToString();
	}

	/// <summary>
	/// Builds one layer per store in catalog order, each the child of the one before: the store's
	/// block descriptors by original offset, its forwarded blocks by target offset, and its current
	/// bitmap.
	/// </summary>
	public static ClusterBitmap[] Open(Stream volume, IEnumerable<FileEntry> entries)
	{
		var layers = new List<ClusterBitmap>();
		ClusterBitmap parent = null;

		foreach (FileEntry entry in entries)
		{
			var blockMap = new Dictionary<long, IReadOnlyCollection<DiskExtent2>>();
			var chunkIndex = new Dictionary<long, DiskExtent2>();

			// Descriptors sharing an original offset are kept in enumeration order, the order
			// ReadBlocksAsync applies them in.
			foreach (DiskExtent2 extent in SharedResources.MergeOverlays(SharedResources.EnumerateBlockLists(entry.Store, volume).SelectMany(block => block.GetExtents())))
			{
				if (!blockMap.TryGetValue(extent.GetOriginalOffset(), out IReadOnlyCollection<DiskExtent2> list))
				{
					blockMap.Add(extent.GetOriginalOffset(), list = new List<DiskExtent2>());
				}

				((List<DiskExtent2>)list).Add(extent);

				// Forwarders are also indexed by their target, so reads at that target are
				// recognised; a later forwarder to the same target replaces an earlier one.
				if (extent.GetKind() == ExtentKind.Forwarder)
				{
					chunkIndex[extent.GetTargetOffset()] = extent;
				}
			}

			var bitmap = new MemoryStream();
			foreach (ReadOnlyMemory<byte> block in SharedResources.EnumerateCurrentBitmaps(entry.Store, volume))
			{
				bitmap.Write(block.Span);
			}

			LookupKey2 footer = SharedResources.EnumerateHeaders(entry.Store, volume).FirstOrDefault();
			parent = new ClusterBitmap(entry, footer, entry.Info, blockMap, chunkIndex, bitmap.ToArray(), parent);
			layers.Add(parent);
		}

		return layers.ToArray();
	}

	/// <summary>
	/// The row of the snapshot-mount list for this layer: the volume it was taken of, when, its id,
	/// and a stream of the volume as it was, over the volume that openVolume opens. A store being
	/// removed has no header block, so no record names its snapshot.
	/// </summary>
	public LorreVan.Utils.ViewClass.VSCMountItem ToMountItem(string volumeName, Func<Stream> openVolume) => new()
	{
		OriginalVolumeName = volumeName,
		CreationTimestamp = Geometry.CreationTime,
		SnapshotId = Header.Extent.Offset != 0 ? Header.GetSnapshot().ShadowCopyIdentifier : Guid.Empty,
		OpenAsStream = () => OpenStream(openVolume()),
	};

	/// <summary>
	/// A read-only stream of the volume as it was when this layer's snapshot was made.
	/// </summary>
	public Stream OpenStream(Stream volume) => new SnapshotStream(this, volume);

	private sealed class SnapshotStream(ClusterBitmap layer, Stream volume) : Stream
	{
		private long position;

		public override bool CanRead => true;

		public override bool CanSeek => true;

		public override bool CanWrite => false;

		public override long Length => layer.Geometry.VolumeSize;

		public override long Position { get => position; set => position = value; }

		public override void Flush()
		{
		}

		/// <summary>
		/// A position at or past Length makes Read return 0, because Read clamps the count to what
		/// remains.
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin) => position = origin switch
		{
			SeekOrigin.Current => position + offset,
			SeekOrigin.End => Length + offset,
			_ => offset,
		};

		public override void SetLength(long value) => throw new NotSupportedException();

		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

		/// <summary>
		/// Layers are read in whole 16 KB blocks, so the request is widened to block boundaries
		/// and the asked-for part copied out.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// For example, position 20000 and count 1000 give start 16384, skip 3616 and one
			// 16384-byte block, from which bytes 3616 to 4615 are copied.
			count = (int)Math.Min(count, Math.Max(0L, Length - position));
			long start = position & ~(long)(ChunkSize - 1);
			int skip = (int)(position - start);
			byte[] blocks = new byte[(skip + count + ChunkSize - 1) & ~(ChunkSize - 1)];
			int read = layer.ReadBlocksAsync(volume, blocks, layer.Depth, start, CancellationToken.None).AsTask().GetAwaiter().GetResult();
			// A short layer read can leave fewer bytes than asked past skip, so the count is cut
			// again, never below zero.
			count = Math.Max(0, Math.Min(count, read - skip));
			blocks.AsSpan(skip, count).CopyTo(buffer.AsSpan(offset));
			position += count;
			return count;
		}
	}

	/// <summary>
	/// Fills data with consecutive 16 KB blocks from offset and returns the bytes filled; a short
	/// volume read ends the call early. depth passes to child layers unchanged, so it names the
	/// layer first asked.
	/// </summary>
	internal async ValueTask<int> ReadBlocksAsync(Stream stream, Memory<byte> data, int depth, long offset, CancellationToken cancellationToken)
	{
		// Lookups use exact aligned keys, so an unaligned offset could never match.
		if ((offset & (ChunkSize - 1)) != 0)
		{
			throw new ArgumentException(ResourceStrings.Get(114833384), ResourceStrings.Get(114915045));
		}

		byte[] pooledBuffer = null;

		try
		{
			for (int position = 0; position < data.Length; position += ChunkSize)
			{
				int read;
				Memory<byte> chunk = data.Slice(position, Math.Min(ChunkSize, data.Length - position));
				// Set once the block holds whole data; later full descriptors at this offset are
				// then skipped, while overlays still patch it.
				bool skipRest = false;

				if (BlockMap.TryGetValue(offset + position, out IReadOnlyCollection<DiskExtent2> entries))
				{
					foreach (DiskExtent2 entry in entries)
					{
						ExtentKind kind = entry.GetKind();

						if (entry.GetFlags() == 0)
						{
							if (skipRest)
							{
								continue;
							}

							stream.Position = entry.GetOffset();
							read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
							if (read < ChunkSize)
							{
								return position + read;
							}

							skipRest = true;
							continue;
						}

						// If nothing filled the block yet, the base comes from the next layer or
						// the live volume. Each of the 32 sectors whose mask bit is set is then
						// copied over it from stored data, since 32 × 512 = 16384.
						if (kind == ExtentKind.Overlay)
						{
							if (!skipRest)
							{
								if (Child != null)
								{
									read = await Child.ReadBlocksAsync(stream, chunk, depth, offset + position, cancellationToken).ConfigureAwait(false);
								}
								else
								{
									stream.Position = offset + position;
									read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
								}

								if (read < ChunkSize)
								{
									return position + read;
								}

								skipRest = true;
							}

							pooledBuffer ??= ArrayPool<byte>.Shared.Rent(ChunkSize);
							Memory<byte> pooledChunk = pooledBuffer.AsMemory(0, ChunkSize);

							stream.Position = entry.GetOffset();
							read = await stream.ReadAsync(pooledChunk, cancellationToken).ConfigureAwait(false);
							if (read < ChunkSize)
							{
								// Zero-padding makes masked sectors past a short read copy zeros
								// rather than stale pooled bytes.
								pooledChunk.Span.Slice(read).Clear();
							}

							for (int i = 0; i < 32; i++)
							{
								if ((entry.GetSectorMask() & 1u << i) != 0)
								{
									pooledChunk.Slice(i << 9, 512).CopyTo(chunk.Slice(i << 9, 512));
								}
							}

							if (read < ChunkSize)
							{
								return position + read;
							}

							continue;
						}

						// A forwarder's data lies at its target offset.
						if (kind == ExtentKind.Forwarder)
						{
							if (skipRest)
							{
								continue;
							}

							stream.Position = entry.GetTargetOffset();
							read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
							if (read < ChunkSize)
							{
								return position + read;
							}

							skipRest = true;
							continue;
						}

						stream.Position = entry.GetOffset();
						read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
						if (read < ChunkSize)
						{
							return position + read;
						}

						skipRest = true;
					}
				}
				else if (Child != null && (Child.BlockMap.ContainsKey(offset + position) || Child.ChunkIndex.ContainsKey(offset + position)))
				{
					// Offsets this layer doesn't describe but the next layer does are resolved
					// there, possibly further down the chain.
					read = await Child.ReadBlocksAsync(stream, chunk, depth, offset + position, cancellationToken).ConfigureAwait(false);
					if (read < ChunkSize)
					{
						return position + read;
					}
				}
				else if (ChunkIndex.TryGetValue(offset + position, out _))
				{
					// An offset a forwarder here points to is read from the live volume without
					// the bitmap check below.
					stream.Position = offset + position;
					read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
					if (read < ChunkSize)
					{
						return position + read;
					}
				}
				else
				{
					// Each bitmap bit covers one 16 KB cluster, so offset 49152 is cluster 3.
					long cluster = (offset + position) >> 14;
					// A set bit yields zeros only when the last layer is read directly; reads
					// reaching it through a parent carry a different depth and go to the live
					// volume.
					if (Child == null && depth == Depth && AllocationBitmap.GetBit(cluster))
					{
						chunk.Span.Clear();
					}
					else
					{
						stream.Position = offset + position;
						read = await stream.ReadAsync(chunk, cancellationToken).ConfigureAwait(false);
						if (read < ChunkSize)
						{
							return position + read;
						}
					}
				}
			}
		}
		finally
		{
			if (pooledBuffer != null)
			{
				ArrayPool<byte>.Shared.Return(pooledBuffer);
			}
		}

		return data.Length;
	}
}
