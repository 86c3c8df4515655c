using System.Diagnostics;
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
    }
}
