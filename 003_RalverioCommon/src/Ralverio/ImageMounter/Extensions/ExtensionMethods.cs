using System;
using System.Threading;

namespace Ralverio.ImageMounter.Extensions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Disposes an object on a thread-pool thread, so a slow Dispose (a service that waits
        /// for its device to go away) does not hold up the caller.
        /// </summary>
        public static void QueueDispose(this IDisposable instance) =>
            ThreadPool.QueueUserWorkItem(static state => state.Dispose(), instance, preferLocal: false);
    }
}
