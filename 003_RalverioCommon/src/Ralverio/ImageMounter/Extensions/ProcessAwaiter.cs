using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Ralverio.ImageMounter.Extensions
{
    /// <summary>
    /// Lets a started process be awaited; the result is its exit code.
    /// </summary>
    public sealed class ProcessAwaiter : INotifyCompletion
    {
        private readonly Process process;
        private Action continuation;

        public ProcessAwaiter(Process process)
        {
            this.process = process;
            process.EnableRaisingEvents = true;
            process.Exited += (_, _) => Interlocked.Exchange(ref continuation, null)?.Invoke();
        }

        public ProcessAwaiter GetAwaiter() => this;

        public bool IsCompleted => process.HasExited;

        public int GetResult()
        {
            process.WaitForExit();
            return process.ExitCode;
        }

        public void OnCompleted(Action continuation)
        {
            this.continuation = continuation;
            // The process may have ended before the continuation was set.
            if (process.HasExited)
            {
                Interlocked.Exchange(ref this.continuation, null)?.Invoke();
            }
        }
    }
}
