/*
 * Implements the resumable bodies behind several disk-image helpers. A one-shot enumerator detects
 * and opens a file system on a stream, and can ask a password handler to retry when opening is
 * denied. An async routine builds one readable stream for a physical disk by splicing volume
 * streams over the raw disk. An async copy streams data to a target while hashing it and skipping
 * zero blocks, and an enumerator lists runs of allocated blocks in a dynamic virtual disk. A last
 * async routine opens a source image chosen by its extension and writes a report. Each async
 * struct keeps State at -1 while running, -2 when finished and a small non-negative value naming
 * the await it is suspended at, and its finally blocks dispose owned objects only when State is
 * negative, so a suspension does not release them.
 */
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
	private sealed partial class FileSystemDetector : IEnumerable<DiscFileSnapshot>, IEnumerable, IEnumerator<DiscFileSnapshot>, IEnumerator, IDisposable
	{
		/// <summary>
		/// Stores the starting state and the id of the creating thread; MoveNext produces an item
		/// only when it starts from state 0.
		/// </summary>
		[DebuggerHidden]
		public FileSystemDetector(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// Yields at most one snapshot: state 0 runs the detection, state 1 means the snapshot
			// was already returned, and any other state ends the sequence.
			switch (state)
			{
				case 0:
					break;
				case 1:
					state = -1;
					return false;
				default:
					return false;
			}

			// Marked finished up front so that every early return below leaves the enumerator
			// ended.
			state = -1;
			DiscUtils.FileSystemInfo fileSystemInfo;
			try
			{
				// Only the first detected file system is used; a null result ends the sequence
				// with no item.
				fileSystemInfo = FileSystemManager.DetectFileSystems(stream).FirstOrDefault();
			}
			catch (Exception ex)
			{
				// A detection failure is logged, the stream is closed and the error goes to
				// errorHandler with a null sender instead of being thrown.
				var exception = new Exception(ResourceStrings.GetString(114824339), ex);
				string message = ExceptionFormatter.Format(exception);
				Trace.WriteLine(message);
				stream.Close();
				errorHandler?.Invoke(null, new ErrorEventArgs(exception));
				return false;
			}

			if (fileSystemInfo == null)
			{
				return false;
			}

			DiscFileSystem discFileSystem = null;
			List<FileEntry> entries = null;
			string description = null;
			IReadOnlyCollection<LookupKey> keyProtectors = null;
			FileSystemCreationArgs creationArgs = null;
			// Retries opening while a password handler keeps supplying parameters; every other
			// outcome leaves through the break or a return.
			while (true)
			{
				try
				{
					discFileSystem = fileSystemInfo.Open(stream, parameters);
					// For NTFS the file entries of the stream are listed as well, keeping only
					// those whose extent starts at a nonzero offset; entries stays null if none
					// qualify.
					if (discFileSystem is NtfsFileSystem)
					{
						foreach (FileEntry entry in SharedResources.EnumerateFileEntries(stream))
						{
							if (entry.Extent.Item1 != 0L)
							{
								if (entries == null)
								{
									entries = new List<FileEntry>();
								}
								entries.Add(entry);
							}
						}
					}
				}
				catch (UnauthorizedAccessException) when (fileSystemInfo.Name == ResourceStrings.GetString(114828213))
				{
					// The volume description and key protectors are read once, from a temporary
					// volume object over the whole stream, and reused on later retries.
					if (keyProtectors == null || description == null)
					{
						var volume = new BitLockerVolume();
						try
						{
							volume.SetStartupKeyStream(new Ralverio.ImageMounter.IO.Streams.SubStream(stream, 0L, stream.Length));
							description = volume.GetVolumeDescription();
							keyProtectors = volume.GetKeyProtectors();
						}
						finally
						{
							volume?.Dispose();
						}
					}
					// Without a password handler, or when the handler cancels, the loop breaks and
					// a snapshot is still produced with a null file system.
					if (passwordHandler != null)
					{
						if (parameters == null)
						{
							parameters = new FileSystemParameters();
						}
						// The first prompt builds the arguments; later prompts reuse them with the
						// retry flag set, so the handler sees that an earlier attempt failed.
						if (creationArgs == null)
						{
							creationArgs = new FileSystemCreationArgs(description, parameters, keyProtectors);
						}
						else
						{
							creationArgs.SetRetry(true);
						}
						passwordHandler(null, creationArgs);
						if (!creationArgs.IsCanceled())
						{
							// Goes back to Open with the parameters the handler was given.
							continue;
						}
					}
				}
				catch (Exception ex)
				{
					// Any other open failure is logged and reported; unlike a detection failure,
					// this path does not close the stream.
					var exception = new Exception(ResourceStrings.GetString(114824438), ex);
					string message = ExceptionFormatter.Format(exception);
					Trace.WriteLine(message);
					errorHandler?.Invoke(null, new ErrorEventArgs(exception));
					return false;
				}

				break;
			}

			// The snapshot carries the stream, the detection result, the opened file system (null
			// after a canceled prompt), the NTFS entries and the key protectors; state 1 makes the
			// next MoveNext return false.
			current = new DiscFileSnapshot(stream, fileSystemInfo, discFileSystem, entries, keyProtectors);
			state = 1;
			return true;
		}
	}

	[StructLayout(LayoutKind.Auto)]
	private partial struct DiskCombineMachine : IAsyncStateMachine
	{
		void IAsyncStateMachine.MoveNext()
		{
			// State -1 cast to uint is larger than 1, so the first call takes the setup branches;
			// 0 resumes after the status read and 1 after the tool run.
			int num = State;
			Stream result = null;
			var returnedEarly = false;
			try
			{
				if ((uint)num > 1u)
				{
					// On a fresh start the filter wraps Device and the raw disk stream is opened;
					// that stream is both the result when no volume is used and the filler for
					// gaps between volumes.
					filter = new DiskFilter();
					filter.Disk = Device;
					devices = new List<DiskDevice>();
					stream = filter.Disk.GetRawDiskStream();
				}

				try
				{
					if ((uint)num > 1u)
					{
						// A null volume list is treated as empty, which leads to returning the raw
						// disk stream.
						names = (filter.Disk.EnumerateDiskVolumes() ?? Array.Empty<string>()).GetEnumerator();
					}

					try
					{
						// When resuming, the loop body is re-entered for the same volume without
						// advancing the enumerator.
						var resuming = (uint)num <= 1u;
						while (resuming || names.MoveNext())
						{
							if (!resuming)
							{
								current = names.Current;
								layout = BitLockerNative.GetEncryptableVolume(current);
							}

							try
							{
								if (!resuming)
								{
									// Volumes whose encryptable-volume object is empty are
									// skipped.
									if (layout.IsEmpty)
									{
										continue;
									}

									// index counts attempts on this volume: a second status read
									// is allowed only after one tool run.
									index = 0;
								}

								resuming = false;

								while (index <= 1)
								{
									ConfiguredTaskAwaitable<int>.ConfiguredTaskAwaiter fveAwaiter;
									if (num == 1)
									{
										fveAwaiter = countAwaiter;
										countAwaiter = default;
										num = State = -1;
									}
									else
									{
										ConfiguredTaskAwaitable<(uint, uint, uint, uint, uint, uint)>.ConfiguredTaskAwaiter statusAwaiter;
										if (num == 0)
										{
											statusAwaiter = layoutAwaiter;
											layoutAwaiter = default;
											num = State = -1;
										}
										else
										{
											// Reads six status values; if they are not ready at
											// once, the awaiter is parked in layoutAwaiter and
											// MoveNext resumes at state 0.
											statusAwaiter = layout.ReadSixValuesAsync(0u).ConfigureAwait(false).GetAwaiter();
											if (!statusAwaiter.IsCompleted)
											{
												num = State = 0;
												layoutAwaiter = statusAwaiter;
												Builder.AwaitUnsafeOnCompleted(ref statusAwaiter, ref this);
												return;
											}
										}

										var status = statusAwaiter.GetResult();
										// A zero sixth value ends the attempts; the volume is
										// opened for reading only when the first value is also
										// nonzero, and the device is tracked in both Resources and
										// devices.
										if (status.Item6 == 0u)
										{
											if (status.Item1 != 0u)
											{
												var device = new DiskDevice(current.TrimEnd('\\'), FileAccess.Read);
												Resources.Add(device);
												devices.Add(device);
											}
											break;
										}

										// A nonzero sixth value on the second attempt stops all
										// processing; returnedEarly skips the stream build, so the
										// task completes with a null result.
										if (index != 0)
										{
											returnedEarly = true;
											break;
										}

										// On the first attempt a nonzero sixth value runs the
										// tool, then the validator is reloaded for the volume
										// object and the status is read again.
										fveAwaiter = FveNative.RunFveToolAsync(layout).ConfigureAwait(false).GetAwaiter();
										if (!fveAwaiter.IsCompleted)
										{
											num = State = 1;
											countAwaiter = fveAwaiter;
											Builder.AwaitUnsafeOnCompleted(ref fveAwaiter, ref this);
											return;
										}
									}

									fveAwaiter.GetResult();
									Validator.Reload(layout.LateBoundObject);
									index++;
								}
							}
							finally
							{
								// Disposes the volume object unless the method is suspended at an
								// await, where the object must survive until it resumes.
								if (num < 0 && layout != null)
								{
									layout.Dispose();
								}
							}

							if (returnedEarly)
							{
								break;
							}

							layout = null;
							current = null;
						}
					}
					finally
					{
						// The volume-name enumerator follows the same rule.
						if (num < 0 && names != null)
						{
							names.Dispose();
						}
					}

					if (!returnedEarly)
					{
						names = null;
						if (devices.Count == 0)
						{
							result = stream;
						}
						else
						{
							var combined = new Ralverio.ImageMounter.IO.Streams.CombinedSeekStream();
							// Pairs each opened device with each of its extents; the delegates are
							// cached in static fields so later calls reuse them.
							var pairs = devices.SelectMany(
								LinqCache.GetDiskExtents ??= LinqCache.Instance.EnumerateExtents,
								LinqCache.PairWithExtent ??= LinqCache.Instance.CreatePair);
							filter.Predicate ??= filter.Matches;
							// Extents that pass filter.Predicate are taken in ascending order of
							// the key from GetOffset, and each becomes an (extent, device) tuple.
							foreach (var extent in pairs
								.Where(filter.Predicate)
								.OrderBy(LinqCache.GetExtentLength ??= LinqCache.Instance.GetOffset)
								.Select(LinqCache.SelectExtentDevice ??= LinqCache.Instance.ToExtentTuple))
							{
								// Any hole before this extent is filled from the raw disk at the
								// same offsets. Example: combined length 1048576 and an extent
								// starting at 5242880 give a gap of 4194304 bytes read from the
								// raw disk at 1048576.
								if (combined.Length < extent.Item1.StartingOffset)
								{
									long gap = extent.Item1.StartingOffset - combined.Length;
									Trace.WriteLine(ResourceStrings.GetString(114822092) + combined.Length + ResourceStrings.GetString(114935521) + gap + ResourceStrings.GetString(114821676) + (combined.Length + gap));
									combined.AddStream(new Ralverio.ImageMounter.IO.Streams.SubStream(stream, combined.Length, gap));
								}

								// The volume stream is spliced in only when the extent is at least
								// as long as the device; otherwise nothing is added here, and that
								// range is later covered from the raw disk by the next gap fill or
								// the tail fill.
								if (extent.Item1.ExtentLength >= extent.Item2.DiskSize)
								{
									var volumeStream = extent.Item2.GetRawDiskStream();
									Trace.WriteLine(ResourceStrings.GetString(114821691) + combined.Length + ResourceStrings.GetString(114935521) + volumeStream.Length + ResourceStrings.GetString(114821676) + (combined.Length + volumeStream.Length));
									combined.AddStream(volumeStream);
								}

								// When the caller asked for allocation extents, each extent with a
								// non-empty allocation bitmap is recorded with its disk offset,
								// length and cluster size.
								if (AllocationExtents != null)
								{
									var bitmap = extent.Item2.GetFileSystemAllocationBitmap(out var clusterSizes);
									if (!bitmap.IsEmpty)
									{
										AllocationExtents.Add(new ImageExtent(extent.Item1.StartingOffset, extent.Item1.ExtentLength, clusterSizes.BytesPerCluster, bitmap));
									}
								}
							}

							// Pads the end with raw disk data up to the full disk size; when
							// DiskSize has no value the comparison is false and nothing is added.
							if (combined.Length < filter.Disk.DiskSize)
							{
								long remainder = filter.Disk.DiskSize.Value - combined.Length;
								Trace.WriteLine(ResourceStrings.GetString(114822092) + combined.Length + ResourceStrings.GetString(114935521) + remainder + ResourceStrings.GetString(114821676) + (combined.Length + remainder));
								combined.AddStream(new Ralverio.ImageMounter.IO.Streams.SubStream(stream, combined.Length, remainder));
							}

							// Rewinds so that the returned stream reads from offset 0.
							combined.Seek(0L, SeekOrigin.Begin);
							Trace.WriteLine(ResourceStrings.GetString(114821663) + combined.Length);
							result = combined;
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure in the volume or stream work is rethrown as an IOException
					// naming the disk path, and the outer catch passes it to the task.
					throw new IOException(ResourceStrings.GetString(114821705) + filter.Disk.DevicePath, ex);
				}
			}
			catch (Exception exception)
			{
				// Terminal state -2; the references are dropped so the finished machine holds no
				// disk objects.
				State = -2;
				filter = null;
				devices = null;
				stream = null;
				Builder.SetException(exception);
				return;
			}

			State = -2;
			filter = null;
			devices = null;
			stream = null;
			Builder.SetResult(result);
		}
	}

	[StructLayout(LayoutKind.Auto)]
	private partial struct ComputeHashStateMachine : IAsyncStateMachine
	{
		void IAsyncStateMachine.MoveNext()
		{
			// States: 0 waits on a read, 1 on the zero-block check, 2 on the pending write and 3
			// on the final flush; any value above 3, including -1 as uint, is a fresh start.
			int num = State;
			try
			{
				if ((uint)num > 3u)
				{
					// A fresh start logs the stream length, Offset, Count and Verify, then creates
					// the dictionary of hash objects that is disposed when the method ends.
					hashContext = new HashContext();
					var defaultInterpolatedStringHandler = new DefaultInterpolatedStringHandler(83, 4);
					defaultInterpolatedStringHandler.AppendLiteral(ResourceStrings.GetString(114824223));
					defaultInterpolatedStringHandler.AppendFormatted(Stream.Length);
					defaultInterpolatedStringHandler.AppendLiteral(ResourceStrings.GetString(114824292));
					defaultInterpolatedStringHandler.AppendFormatted(Offset);
					defaultInterpolatedStringHandler.AppendLiteral(ResourceStrings.GetString(114824281));
					defaultInterpolatedStringHandler.AppendFormatted(Count);
					defaultInterpolatedStringHandler.AppendLiteral(ResourceStrings.GetString(114824367));
					defaultInterpolatedStringHandler.AppendFormatted(Verify);
					Trace.WriteLine(defaultInterpolatedStringHandler.ToStringAndClear());
					hashes = new DisposableDictionary<string, HashAlgorithm>(StringComparer.OrdinalIgnoreCase);
				}

				try
				{
					ConfiguredTaskAwaitable.ConfiguredTaskAwaiter flushAwaiter;
					if (num == 3)
					{
						flushAwaiter = taskAwaiter;
						taskAwaiter = default;
						num = State = -1;
					}
					else
					{
						if ((uint)num > 3u)
						{
							if (Hashes != null)
							{
								// One hash object is created for each key of Hashes; an unknown
								// name throws NotSupportedException before any data is read.
								foreach (string current in Hashes.Keys)
								{
									HashAlgorithm hashAlgorithm = HashAlgorithm.Create(current) ?? throw new NotSupportedException(string.Concat(ResourceStrings.GetString(114830034), current, ResourceStrings.GetString(114906191)));
									hashAlgorithm.Initialize();
									hashes.Add(current, hashAlgorithm);
								}
							}

							// Three Count-sized buffers: one being read into, one being written
							// out, and a scratch buffer for reading back the destination. Count
							// starts at 0, so the first pass has no earlier block to write.
							readBuffer = new byte[Count];
							hashContext.Buffer = new byte[Count];
							writeBuffer = new byte[Count];
							pendingTask = default;
							hashContext.Count = 0;
							hasPending = false;
						}

						while (true)
						{
							// States 1 and 2 resume in the middle of the loop body and skip the
							// read step.
							if (num != 1 && num != 2)
							{
								ConfiguredValueTaskAwaitable<int>.ConfiguredValueTaskAwaiter readResult;
								if (num == 0)
								{
									readResult = readAwaiter;
									readAwaiter = default;
									num = State = -1;
								}
								else
								{
									// remaining holds the stream offset of the block about to be
									// read; reading stops at Offset, so at most Offset minus this
									// position is requested.
									remaining = Stream.Position;
									// Example: Count 1048576 and Offset 2621440 give reads of
									// 1048576, 1048576 and 524288 bytes, then 0, which yields a
									// default ValueTask with result 0 and ends the loop after the
									// last write.
									var count = (int)Math.Min(hashContext.Buffer.Length, Offset - remaining);
									ValueTask<int> value;
									if (count > 0)
									{
										value = Stream.ReadAsync(hashContext.Buffer.AsMemory(0, count), Cancel);
									}
									else
									{
										value = default(ValueTask<int>);
									}

									// While the new block is read, the previous block (now in
									// readBuffer, its length still in hashContext.Count) is
									// handled: if hasPending flagged it, the target position moves
									// past it and it counts as skipped; otherwise its write starts
									// and counts as written.
									if (hashContext.Count > 0)
									{
										if (hasPending)
										{
											Stats.BytesSkipped += hashContext.Count;
											pendingTask = default;
											Source.Seek(hashContext.Count, SeekOrigin.Current);
										}
										else
										{
											pendingTask = Source.WriteAsync(readBuffer.AsMemory(0, hashContext.Count), Cancel);
											Stats.BytesWritten += hashContext.Count;
										}
									}

									readResult = value.ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
									if (!readResult.IsCompleted)
									{
										num = State = 0;
										readAwaiter = readResult;
										Builder.AwaitUnsafeOnCompleted(ref readResult, ref this);
										return;
									}
								}

								// Count now holds the length of the block just read; 0 means the
								// end of input.
								hashContext.Count = readResult.GetResult();
							}

							if (num != 2 && hashContext.Count > 0)
							{
								var isCovered = false;
								if (num == 1)
								{
									var compareResult = boolAwaiter;
									boolAwaiter = default;
									num = State = -1;
									isCovered = compareResult.GetResult();
								}
								else
								{
									// With Verify on, an all-zero block is flagged so that it is
									// skipped instead of written on the next pass.
									hasPending = false;
									if (Verify && NativeCompareExtensions.IsBufferZero(hashContext.Buffer.AsSpan(0, hashContext.Count)))
									{
										hasPending = true;
									}
									else
									{
										// Otherwise, when Destination and Extents are set and the
										// block's range lies in those extents, Destination is
										// checked at the same offset with writeBuffer as scratch;
										// a true result means the block is treated as zero.
										isCovered = Destination != null && Extents != null && DiskImageHelpers.IsRangeInExtents(Extents, remaining, hashContext.Count);
										if (isCovered)
										{
											var compareResult = DiskImageHelpers.IsZeroBlockAsync(Destination, remaining, writeBuffer.AsMemory(0, hashContext.Count), Cancel).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
											if (!compareResult.IsCompleted)
											{
												num = State = 1;
												boolAwaiter = compareResult;
												Builder.AwaitUnsafeOnCompleted(ref compareResult, ref this);
												return;
											}

											isCovered = compareResult.GetResult();
										}
									}
								}

								// A block judged zero is cleared before hashing so the hashes
								// match zero content, and with Verify on it is also skipped when
								// written.
								if (isCovered)
								{
									hashContext.Buffer.AsSpan(0, hashContext.Count).Clear();
									if (Verify)
									{
										hasPending = true;
									}
								}

								// All hash objects consume the current block in parallel through
								// the cached HashBuffer delegate.
								if (hashes.Count > 0)
								{
									hashContext.HashConfigure ??= hashContext.HashBuffer;
									Parallel.ForEach(hashes.Values, hashContext.HashConfigure);
								}
							}

							ConfiguredValueTaskAwaitable.ConfiguredValueTaskAwaiter writeResult;
							if (num == 2)
							{
								writeResult = valueAwaiter;
								valueAwaiter = default;
								num = State = -1;
							}
							else
							{
								// Awaits the write of the previous block; pendingTask is default
								// when nothing was written, which completes at once.
								writeResult = pendingTask.ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
								if (!writeResult.IsCompleted)
								{
									num = State = 2;
									valueAwaiter = writeResult;
									Builder.AwaitUnsafeOnCompleted(ref writeResult, ref this);
									return;
								}
							}

							writeResult.GetResult();
							if (Progress != null)
							{
								// Progress reports the target position after the previous block's
								// write.
								Progress.LengthComplete = Source.Position;
							}

							if (hashContext.Count <= 0)
							{
								break;
							}

							// Swaps the buffers so the block just read becomes readBuffer, to be
							// written on the next pass, and the other buffer receives the next
							// read.
							byte[] buffer = readBuffer;
							readBuffer = hashContext.Buffer;
							hashContext.Buffer = buffer;
						}

						Trace.WriteLine(ResourceStrings.GetString(114824334) + Source.Position + ResourceStrings.GetString(114824549));
						// For a partial image the target is cut to the position reached, dropping
						// any bytes past it.
						if (IsPartial && Source.Length != Source.Position)
						{
							Source.SetLength(Source.Position);
						}

						flushAwaiter = Source.FlushAsync(Cancel).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
						if (!flushAwaiter.IsCompleted)
						{
							num = State = 3;
							taskAwaiter = flushAwaiter;
							Builder.AwaitUnsafeOnCompleted(ref flushAwaiter, ref this);
							return;
						}
					}

					flushAwaiter.GetResult();
					// After the flush each hash is finalized with an empty block, stored back into
					// Hashes under its name and logged in hex.
					foreach (KeyValuePair<string, HashAlgorithm> item in hashes)
					{
						item.Value.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
						Hashes[item.Key] = item.Value.Hash;
						string key = item.Key;
						string separator = ResourceStrings.GetString(114895999);
						byte[] hash = item.Value.Hash;
						string hexHash;
						if (hash == null)
						{
							hexHash = null;
						}
						else
						{
							hexHash = hash.ToHexString();
						}
						Trace.WriteLine(key + separator + hexHash);
					}
				}
				finally
				{
					// Hash objects are disposed only when the method is not suspended at an await.
					if (num < 0 && hashes != null)
					{
						hashes.Dispose();
					}
				}
			}
			catch (Exception exception)
			{
				State = -2;
				hashContext = null;
				hashes = null;
				readBuffer = null;
				writeBuffer = null;
				pendingTask = default;
				Builder.SetException(exception);
				return;
			}

			State = -2;
			hashContext = null;
			hashes = null;
			readBuffer = null;
			writeBuffer = null;
			pendingTask = default;
			Builder.SetResult();
		}
	}

	private sealed partial class SparseBlockEnumerator : IEnumerable<ValueTuple<long, long, long>>, IEnumerable, IEnumerator<ValueTuple<long, long, long>>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public SparseBlockEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// run is (disk offset, file offset, length) and is local, so after a resume it starts
			// empty and is at once replaced by the block kept in fields.
			var run = default(ValueTuple<long, long, long>);
			var resuming = false;
			switch (state)
			{
				case 0:
					state = -1;
					// The disk content must be an aligning stream over a content stream; any other
					// layout throws NotSupportedException on the first MoveNext.
					var aligningStream = disk.Content as AligningStream;
					if (aligningStream == null)
					{
						throw new NotSupportedException(ResourceStrings.GetString(114821977));
					}
					contentStream = aligningStream.WrappedStream as ContentStream;
					if (contentStream == null)
					{
						throw new NotSupportedException(ResourceStrings.GetString(114821977));
					}
					chunkSize = contentStream.ChunkSize;
					run = new ValueTuple<long, long, long>(0L, 0L, 0L);
					capacity = disk.Capacity;
					position = 0L;
					break;
				// State 1: a run was returned when a non-adjacent allocated block was found, and
				// resuming starts a new run at that same block.
				case 1:
					state = -1;
					resuming = true;
					break;
				// State 2: the final run was already returned.
				case 2:
					state = -1;
					return false;
				default:
					return false;
			}

			while (resuming || position < capacity)
			{
				if (!resuming)
				{
					// The chunk, block size and loop indices live in fields so that a yield in the
					// middle of a chunk resumes at the same block.
					chunk = contentStream.GetChunk(position, out _, out _, out _);
					blockSize = chunkSize / chunk.BlocksPerChunk;
					// Example: a 32 MiB chunk with 16 blocks per chunk gives 2 MiB blocks; with
					// only 10 MiB of capacity left, blockCount is 5, so blocks past the capacity
					// are not visited.
					blockCount = Math.Min(chunkSize, capacity - position) / blockSize;
					blockIndex = 0;
				}

				for (; blockIndex < blockCount; blockIndex++)
				{
					if (resuming)
					{
						resuming = false;
					}
					else
					{
						blockPosition = chunk.GetBlockPosition(blockIndex);
						// A block position of 0 marks an unallocated block; it is skipped, and
						// because its disk range is missing, the next allocated block cannot
						// extend the run.
						if (blockPosition == 0L)
						{
							continue;
						}

						blockOffset = position + blockIndex * blockSize;
						// A run is (disk offset, file offset, length). An allocated block extends
						// the current run when its file position and disk offset both continue
						// where the run ends.
						if (blockPosition == run.Item2 + run.Item3 && blockOffset == run.Item1 + run.Item3)
						{
							// Example: run (0, 4194304, 2097152) and a block at disk offset
							// 2097152 stored at file position 6291456 extend the run to length
							// 4194304.
							run.Item3 += blockSize;
							continue;
						}

						// A non-adjacent block ends a non-empty run, which is returned while the
						// block's offsets stay in fields for the resume.
						if (run.Item3 != 0L)
						{
							current = run;
							state = 1;
							return true;
						}
					}

					// Starts a new run at this block; the first allocated block always lands here
					// because the empty run's end cannot equal a nonzero block position.
					run.Item2 = blockPosition;
					run.Item1 = blockOffset;
					run.Item3 = blockSize;
				}

				chunk = null;
				// Chunks are walked in steps of chunkSize, so the loop ends once position reaches
				// or passes capacity.
				position += chunkSize;
			}

			// Returns the last open run once every chunk is read; state 2 then ends the sequence.
			if (run.Item3 != 0L)
			{
				current = run;
				state = 2;
				return true;
			}

			return false;
		}
	}

	[StructLayout(LayoutKind.Auto)]
	private partial struct ImageOpenMachine : IAsyncStateMachine
	{
		void IAsyncStateMachine.MoveNext()
		{
			// States: 0 waits for the virtual disk, 1 for the raw file and 2 for the report;
			// values above 2 are a fresh start.
			int num = State;
			try
			{
				if ((uint)num > 2u)
				{
					// A fresh start copies the caller's arguments into one report context and
					// creates the list of objects disposed at the end.
					context = new ReportContext();
					context.SourceName = Path;
					context.Length = Length;
					context.Geometry = Geometry;
					context.Logger = Logger;
					context.DeviceName = Label;
					context.VolumeLabel = Tag;
					context.Title = Name;
					context.Progress = Progress;
					context.DataStream = Source;
					context.ParityStream = Target;
					context.Extents = Extents;
					context.Cancel = Cancel;
					resources = new DisposableList();
				}

				try
				{
					var diskOpened = num == 0;
					var fileOpened = num == 1;
					TaskAwaiter<VirtualDisk> diskResult = default;
					TaskAwaiter<FileStream> fileResult = default;
					if (num == 0)
					{
						diskResult = diskAwaiter;
						diskAwaiter = default;
						num = State = -1;
					}
					else if (num == 1)
					{
						fileResult = fileAwaiter;
						fileAwaiter = default;
						num = State = -1;
					}
					else if (num != 2)
					{
						// Defaults: zero blocks are excluded, three hash names are requested with
						// null values, and hash verification is on.
						context.IncludeZeroes = false;
						context.Hashes = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase)
						{
							{ ResourceStrings.GetString(114821301), null },
							{ ResourceStrings.GetString(114821263), null },
							{ ResourceStrings.GetString(114901084), null }
						};
						context.VerifyHashes = true;
						// The upper-cased extension of the source name, without its dot, selects
						// one of three handlers; any other extension throws NotSupportedException.
						context.SourcePath = System.IO.Path.GetExtension(context.SourceName.AsSpan()).TrimStart('.').ToString().ToUpperInvariant();
						string text = context.SourcePath;
						if (text == ResourceStrings.GetString(114924387)
							|| text == ResourceStrings.GetString(114924413)
							|| text == ResourceStrings.GetString(114924407)
							|| text == ResourceStrings.GetString(114924467)
							|| text == ResourceStrings.GetString(114924430))
						{
							// Virtual disk formats are opened on the thread pool; state 0 resumes
							// here.
							diskResult = Task.Run(new Func<VirtualDisk>(context.OpenVirtualDisk)).GetAwaiter();
							if (!diskResult.IsCompleted)
							{
								num = State = 0;
								diskAwaiter = diskResult;
								Builder.AwaitUnsafeOnCompleted(ref diskResult, ref this);
								return;
							}

							diskOpened = true;
						}
						else if (text == ResourceStrings.GetString(114821274)
							|| text == ResourceStrings.GetString(114821268)
							|| text == ResourceStrings.GetString(114821358))
						{
							// EWF formats open an output provider instead of a reader: the segment
							// base name is the source name without its extension, and the
							// provider's direct stream becomes the secondary stream.
							var ewf = new EwfContext();
							ewf.Report = context;
							var imagingParameters = new DevioProviderLibEwf.ImagingParameters
							{
								MediaSize = (ulong)ewf.Report.Length,
								BytesPerSector = (uint)ewf.Report.Geometry.BytesPerSector
							};
							string format = ewf.Report.SourcePath;
							// Each of the three extensions sets its own output format and segment
							// file size.
							if (format == ResourceStrings.GetString(114821274))
							{
								imagingParameters.UseEWFFileFormat = DevioProviderLibEwf.LIBEWF_FORMAT.ENCASE6;
								imagingParameters.SegmentFileSize = 2199023255552uL;
							}
							else if (format == ResourceStrings.GetString(114821358))
							{
								imagingParameters.UseEWFFileFormat = DevioProviderLibEwf.LIBEWF_FORMAT.V2_ENCASE7;
								imagingParameters.SegmentFileSize = 2199023255552uL;
							}
							else if (format == ResourceStrings.GetString(114821268))
							{
								imagingParameters.UseEWFFileFormat = DevioProviderLibEwf.LIBEWF_FORMAT.SMART;
								imagingParameters.SegmentFileSize = 2147483647uL;
							}

							// Storage properties, when supplied, are passed to the provider and
							// logged.
							if (StorageProperties.HasValue)
							{
								imagingParameters.StorageStandardProperties = StorageProperties.Value;
								Trace.WriteLine(ResourceStrings.GetString(114821369) + imagingParameters.StorageStandardProperties.VendorId + ResourceStrings.GetString(114821316) + imagingParameters.StorageStandardProperties.ProductId + ResourceStrings.GetString(114821332) + imagingParameters.StorageStandardProperties.SerialNumber + ResourceStrings.GetString(114900247));
							}

							ewf.EwfProvider = new DevioProviderLibEwf(new string[1] { System.IO.Path.ChangeExtension(ewf.Report.SourceName, null) }, DevioProviderLibEwf.AccessFlagsWrite);
							ewf.EwfProvider.SetOutputParameters(imagingParameters);
							ewf.EwfProvider.Finishing += ewf.OnFinishing;
							ewf.Report.SecondaryStream = new DevioDirectStream(ewf.EwfProvider, true);
							resources.Add(ewf.Report.SecondaryStream);
							// Hash verification is turned off for this output; no await happens on
							// this path, which goes straight to the report.
							ewf.Report.VerifyHashes = false;
						}
						else if (text == ResourceStrings.GetString(114924441)
							|| text == ResourceStrings.GetString(114924353)
							|| text == ResourceStrings.GetString(114924379)
							|| text == ResourceStrings.GetString(114924373)
							|| text == ResourceStrings.GetString(114924463)
							|| text == ResourceStrings.GetString(114924473))
						{
							// Raw formats include zero blocks and open the file on the thread
							// pool; state 1 resumes here.
							context.IncludeZeroes = true;
							fileResult = Task.Run(new Func<FileStream>(context.OpenRawFile)).GetAwaiter();
							if (!fileResult.IsCompleted)
							{
								num = State = 1;
								fileAwaiter = fileResult;
								Builder.AwaitUnsafeOnCompleted(ref fileResult, ref this);
								return;
							}

							fileOpened = true;
						}
						else
						{
							throw new NotSupportedException(string.Concat(ResourceStrings.GetString(114822973), context.SourcePath, ResourceStrings.GetString(114822913)));
						}
					}

					// The opened disk or file is registered for disposal; for a virtual disk its
					// content stream becomes the secondary stream while the disk object is what
					// gets disposed.
					if (diskOpened)
					{
						VirtualDisk disk = diskResult.GetResult();
						resources.Add(disk);
						context.SecondaryStream = disk.Content;
					}
					else if (fileOpened)
					{
						context.SecondaryStream = fileResult.GetResult();
						resources.Add(context.SecondaryStream);
					}

					ConfiguredTaskAwaitable.ConfiguredTaskAwaiter writeResult;
					if (num == 2)
					{
						writeResult = writeAwaiter;
						writeAwaiter = default;
						num = State = -1;
					}
					else
					{
						// The report goes to a new file named after the source plus a fixed
						// suffix, overwriting any existing file, and is written on the thread pool
						// with the cancellation token.
						string reportPath = context.SourceName + ResourceStrings.GetString(114823016);
						context.Writer = new StreamWriter(reportPath, false);
						resources.Add(context.Writer);
						writeResult = Task.Run(new Func<Task>(context.WriteReportAsync), context.Cancel).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
						if (!writeResult.IsCompleted)
						{
							num = State = 2;
							writeAwaiter = writeResult;
							Builder.AwaitUnsafeOnCompleted(ref writeResult, ref this);
							return;
						}
					}

					writeResult.GetResult();
				}
				finally
				{
					// Every registered object is disposed once the method stops running, whether
					// it succeeded or threw, but not while it is suspended.
					if (num < 0 && resources != null)
					{
						resources.Dispose();
					}
				}
			}
			catch (Exception exception)
			{
				State = -2;
				context = null;
				resources = null;
				Builder.SetException(exception);
				return;
			}

			State = -2;
			context = null;
			resources = null;
			Builder.SetResult();
		}
	}
}
