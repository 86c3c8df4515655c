using System;
using System.Collections.Generic;

internal abstract partial class ProcessorBase : IDisposable
{
	private ServiceState _State;

	private bool disposedValue;

	private EventHandler<VolumeEventArgs> _VolumeChanged;

	protected ProcessorBase()
	{
		_State = ServiceState.Stopped;
	}

	public abstract void Run(Session session, IEnumerable<string> items, long length);

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	private sealed class ProcessorLabel
	{
		public string label;
	}
}
