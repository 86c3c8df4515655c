using Microsoft.Win32.SafeHandles;
using Ralverio.ImageMounter.IO.Native;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ralverio.ImageMounter.IO.Devices
{
    /// <summary>
    /// Raises Signalled each time a wait handle is signalled, until disposed. With ownsHandle,
    /// disposing also closes the wait handle.
    /// </summary>
    public sealed class WaitEventHandler : IDisposable
    {
        private readonly RegisteredWaitHandle registration;
        private readonly bool ownsHandle;

        public WaitEventHandler(WaitHandle waitHandle, bool ownsHandle)
        {
            WaitHandle = waitHandle;
            this.ownsHandle = ownsHandle;
            registration = ThreadPool.RegisterWaitForSingleObject(waitHandle, (_, _) => Signalled?.Invoke(this, EventArgs.Empty), null, Timeout.Infinite, executeOnlyOnce: false);
        }

        public WaitHandle WaitHandle { get; }

        public event EventHandler Signalled;

        public void Dispose()
        {
            registration.Unregister(null);
            if (ownsHandle)
            {
                WaitHandle.Dispose();
            }
        }
    }

    /// <summary>
    /// A named kernel notification event (NT object path, e.g. under \KernelObjects), opened
    /// for waiting only.
    /// </summary>
    public sealed class SystemNotificationEvent : WaitHandle
    {
        private const uint SYNCHRONIZE = 0x00100000;

        [StructLayout(LayoutKind.Sequential)]
        private struct UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public nint Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private unsafe struct OBJECT_ATTRIBUTES
        {
            public int Length;
            public nint RootDirectory;
            public UNICODE_STRING* ObjectName;
            public uint Attributes;
            public nint SecurityDescriptor;
            public nint SecurityQualityOfService;
        }

        [DllImport("ntdll")]
        private static extern unsafe int NtOpenEvent(out SafeWaitHandle eventHandle, uint desiredAccess, OBJECT_ATTRIBUTES* objectAttributes);

        public unsafe SystemNotificationEvent(string eventName)
        {
            fixed (char* name = eventName)
            {
                var objectName = new UNICODE_STRING
                {
                    Length = (ushort)(eventName.Length * 2),
                    MaximumLength = (ushort)(eventName.Length * 2),
                    Buffer = (nint)name
                };

                var attributes = new OBJECT_ATTRIBUTES
                {
                    Length = sizeof(OBJECT_ATTRIBUTES),
                    ObjectName = &objectName
                };

                NativeFileIO.NtDllTry(NtOpenEvent(out var handle, SYNCHRONIZE, &attributes));
                SafeWaitHandle = handle;
            }
        }
    }
}
