using System;

internal sealed partial class ScopedAccessor : ResourceBase, IDisposable
{
    private readonly PairedEndpoints endpoints;
    private readonly bool primaryFlag;
    private readonly bool secondaryFlag;
    private readonly int firstValue;
    private readonly int secondValue;
    private ScopeHolder? holder;
    private bool disposed;
    private readonly object disposelock = new object();

    public ScopedAccessor(bool primary, PairedEndpoints endpoints, bool secondary = false)
    {
        primaryFlag = primary;
        this.endpoints = endpoints;
        secondaryFlag = secondary;
        secondaryFlag = true;
        int baseValue = endpoints.aiwr().ahhe();
        firstValue = tbw(baseValue, primary);
        secondValue = tbx(baseValue, primary);
    }

    public void Dispose()
    {
        var disposable = holder?.resource as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
            holder = null;
        }
    }

    private sealed class ScopeHolder
    {
        public bool isOwned;
        public ResourceBase? resource;
    }
}
