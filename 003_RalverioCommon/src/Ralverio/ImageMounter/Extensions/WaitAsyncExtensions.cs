using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Ralverio.ImageMounter.Extensions
{
    public static class WaitAsyncExtensions
    {
        /// <summary>
        /// Starts a program without a window and gives its exit code when it ends.
        /// </summary>
        public static async Task<int> RunProcessAsync(string fileName, string arguments)
        {
            using var process = Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            });

            return await new ProcessAwaiter(process);
        }

        /// <summary>
        /// Completes when the handle is signalled.
        /// </summary>
        public static Task WaitAsync(this WaitHandle handle)
        {
            var completion = new TaskCompletionSource();
            var registration = ThreadPool.RegisterWaitForSingleObject(handle, (_, _) => completion.TrySetResult(), null, Timeout.Infinite, executeOnlyOnce: true);
            completion.Task.ContinueWith(_ => registration.Unregister(null), TaskScheduler.Default);
            return completion.Task;
        }
    }
}
