using System;
using System.Collections.Generic;

/// <summary>
/// Disposable byte storage.
/// </summary>
internal sealed class ByteStorage : DisposableBase, IDisposable
{
    /// <summary>
    /// Stored bytes.
    /// </summary>
    private List<byte>? bytes = new List<byte>();

    public ByteStorage()
    {
    }

    public void Dispose()
    {
        base.Dispose();
        bytes = null;
    }
}
