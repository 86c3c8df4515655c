using Ralverio.ImageMounter.IO.Devices;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Threading.Tasks;

internal sealed partial class DiskLengthCache : ConnectionOptions
{
    private readonly bool useCache;
    private int pendingCount;
    private readonly List<IdentityReference> identityReferences;

    private static readonly ConcurrentDictionary<long, Task<long>> lengthCache = new();
    private static readonly ConcurrentDictionary<string, string> caseInsensitiveNames = new(StringComparer.OrdinalIgnoreCase);
    private static readonly ConcurrentDictionary<string, string>.AlternateLookup<ReadOnlySpan<char>> spanLookup = caseInsensitiveNames.GetAlternateLookup<ReadOnlySpan<char>>();

    private sealed partial record class DiskStreamKey(DiskDevice device, Stream stream = null) : IDisposable
    {
        private readonly DiskDevice device = device;
        private readonly Stream stream = stream;
        private bool isDisposed;

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                stream?.Dispose();
                device?.Dispose();
            }

            isDisposed = true;
        }
    }

    public enum DiskImageFormat
    {
        None = -1,

        Raw = 0,

        Vhdx = 1
    }
}
