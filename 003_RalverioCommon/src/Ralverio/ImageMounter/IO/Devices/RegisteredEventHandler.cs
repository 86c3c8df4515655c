using System;
using System.Threading;

namespace Ralverio.ImageMounter.IO.Devices
{
    /// <summary>
    /// Calls a handler once when a wait handle is signalled, while the object lives. Disposing
    /// removes the hook, so a job can react to an event only while it runs.
    /// </summary>
    public sealed class RegisteredEventHandler : IDisposable
    {
        private readonly RegisteredWaitHandle registration;

        public RegisteredEventHandler(WaitHandle waitHandle, EventHandler handler)
        {
            registration = ThreadPool.RegisterWaitForSingleObject(waitHandle, (_, _) => handler(waitHandle, EventArgs.Empty), null, Timeout.Infinite, executeOnlyOnce: true);
        }

        public void Dispose() => registration.Unregister(null);
    }
}
