using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal sealed partial class OverlappedAwaiter : ICriticalNotifyCompletion, INotifyCompletion
{
    private readonly NativeSessionHandle session;
    private readonly uint errorCode;
    private nint nbytes;
    private bool aborted;
    private Action continuation;

    public OverlappedAwaiter(NativeSessionHandle session, uint errorCode)
    {
        this.session = session;
        this.errorCode = errorCode;
    }

    public void OnCompleted(Action action)
    {
        throw new NotSupportedException();
    }

    public void UnsafeOnCompleted(Action continuation)
    {
        this.continuation = continuation;

        var handle = GetOwner().GetSafeHandle();

        var success = KeyProtectorQuery.GetOverlappedResult(handle,
            out nbytes,
            OnIoCompleted,
            (nint)GCHandle.Alloc(this),
            GetOverlapped());

        if (!success)
            throw new Win32Exception();
    }
}
