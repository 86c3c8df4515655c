using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using Ralverio.ImageMounter.IO.Streams;
using DiscUtils;
using DiscUtils.Streams;
using DiscUtils.Vhdx;

/// <summary>
/// Fields and enumerator members of the iterators and async state machines whose MoveNext
/// stands in DiskImageHelpers.StateMachines.cs.
/// </summary>
internal static partial class DiskImageHelpers
{
	private sealed partial class FileSystemDetector
	{
		private int state;

		private readonly int initialThreadId;

		private DiscFileSnapshot current;

		public Stream stream;

		public FileSystemParameters parameters;

		public EventHandler<FileSystemCreationArgs> passwordHandler;

		public EventHandler<ErrorEventArgs> errorHandler;

		DiscFileSnapshot IEnumerator<DiscFileSnapshot>.Current => current;

		object IEnumerator.Current => current;

		void IEnumerator.Reset() => throw new NotSupportedException();

		void IDisposable.Dispose()
		{
		}

		IEnumerator<DiscFileSnapshot> IEnumerable<DiscFileSnapshot>.GetEnumerator()
		{
			if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
			{
				state = 0;
				return this;
			}

			var enumerator = (FileSystemDetector)MemberwiseClone();
			enumerator.state = 0;
			return enumerator;
		}

		IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable<DiscFileSnapshot>)this).GetEnumerator();
	}

	private sealed partial class SparseBlockEnumerator
	{
		private int state;

		private readonly int initialThreadId;

		private (long, long, long) current;

		public VirtualDisk disk;

		private ContentStream contentStream;

		private Chunk chunk;

		private long chunkSize;

		private long capacity;

		private long position;

		private long blockSize;

		private long blockCount;

		private int blockIndex;

		private long blockPosition;

		private long blockOffset;

		(long, long, long) IEnumerator<(long, long, long)>.Current => current;

		object IEnumerator.Current => current;

		void IEnumerator.Reset() => throw new NotSupportedException();

		void IDisposable.Dispose()
		{
		}

		IEnumerator<(long, long, long)> IEnumerable<(long, long, long)>.GetEnumerator()
		{
			if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
			{
				state = 0;
				return this;
			}

			return new SparseBlockEnumerator(0) { disk = disk };
		}

		IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable<(long, long, long)>)this).GetEnumerator();
	}

	private partial struct DiskCombineMachine
	{
		public int State;

		public AsyncTaskMethodBuilder<Stream> Builder;

		public DiskDevice Device;

		public DisposableList Resources;

		public List<ImageExtent> AllocationExtents;

		private DiskFilter filter;

		private List<DiskDevice> devices;

		private Stream stream;

		private IEnumerator<string> names;

		private string current;

		private ManagementObjectComponent layout;

		private int index;

		private ConfiguredTaskAwaitable<(uint, uint, uint, uint, uint, uint)>.ConfiguredTaskAwaiter layoutAwaiter;

		private ConfiguredTaskAwaitable<int>.ConfiguredTaskAwaiter countAwaiter;

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) => Builder.SetStateMachine(stateMachine);
	}

	private partial struct ComputeHashStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public Stream Stream;

		public Stream Source;

		public Stream Destination;

		public IReadOnlyCollection<ImageExtent> Extents;

		public long Offset;

		public int Count;

		public bool Verify;

		public bool IsPartial;

		public Dictionary<string, byte[]> Hashes;

		public CompletionPosition Progress;

		public TransferStatistics Stats;

		public CancellationToken Cancel;

		private HashContext hashContext;

		private DisposableDictionary<string, HashAlgorithm> hashes;

		private byte[] readBuffer;

		private byte[] writeBuffer;

		private ValueTask pendingTask;

		private long remaining;

		private bool hasPending;

		private ConfiguredTaskAwaitable.ConfiguredTaskAwaiter taskAwaiter;

		private ConfiguredValueTaskAwaitable<int>.ConfiguredValueTaskAwaiter readAwaiter;

		private ConfiguredTaskAwaitable<bool>.ConfiguredTaskAwaiter boolAwaiter;

		private ConfiguredValueTaskAwaitable.ConfiguredValueTaskAwaiter valueAwaiter;

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) => Builder.SetStateMachine(stateMachine);
	}

	private partial struct ImageOpenMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public Action<string> Logger;

		public CompletionPosition Progress;

		public string Path;

		public string Label;

		public string Tag;

		public string Name;

		public StorageStandardProperties? StorageProperties;

		public long Length;

		public Geometry Geometry;

		public Stream Source;

		public Stream Target;

		public List<ImageExtent> Extents;

		public CancellationToken Cancel;

		private ReportContext context;

		private DisposableList resources;

		private TaskAwaiter<VirtualDisk> diskAwaiter;

		private TaskAwaiter<FileStream> fileAwaiter;

		private ConfiguredTaskAwaitable.ConfiguredTaskAwaiter writeAwaiter;

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) => Builder.SetStateMachine(stateMachine);
	}
}
