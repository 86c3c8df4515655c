using System;
using System.IO;
using System.Runtime.Intrinsics.X86;

namespace Ralverio.ImageMounter.IO.Native
{
    /// <summary>
    /// Facts about the host CPU and the device and image formats that are read from fixed
    /// structures rather than through a driver.
    /// </summary>
    public static class NativeStruct
    {
        /// <summary>
        /// The device type field of a set of device flags, e.g. DeviceTypeCD.
        /// </summary>
        public static DeviceFlags GetDeviceType(DeviceFlags flags) => flags & DeviceFlags.DeviceTypeMask;

        /// <summary>
        /// Where the disk data starts in an image file, by its extension. NRG disc images (.nrg) keep
        /// a 300 KiB header before the data; every other format starts at zero.
        /// </summary>
        public static long GetOffsetByFileExt(string imagePath)
        {
            if (Path.GetExtension(imagePath).Equals(".nrg", StringComparison.OrdinalIgnoreCase))
            {
                return 600 * 512;
            }

            return 0;
        }

        /// <summary>
        /// CET shadow stacks (CPUID leaf 7, ECX bit 7).
        /// </summary>
        public static bool HostCpuSupportsCet =>
            X86Base.IsSupported && CpuIdMaxLeaf >= 7 && (X86Base.CpuId(7, 0).Ecx & (1 << 7)) != 0;

        /// <summary>
        /// Hardware virtualization that a hypervisor can pass on to a guest: Intel VMX (leaf 1,
        /// ECX bit 5) or AMD SVM (leaf 0x80000001, ECX bit 2).
        /// </summary>
        public static bool HostCpuSupportsNestedVirtualization =>
            X86Base.IsSupported
            && ((X86Base.CpuId(1, 0).Ecx & (1 << 5)) != 0
                || ((uint)X86Base.CpuId(unchecked((int)0x80000000), 0).Eax >= 0x80000001u
                    && (X86Base.CpuId(unchecked((int)0x80000001), 0).Ecx & (1 << 2)) != 0));

        /// <summary>
        /// The vendor id of the hypervisor this machine runs under (leaf 0x40000000), or null
        /// when none is present (leaf 1, ECX bit 31).
        /// </summary>
        public static string HypervisorId
        {
            get
            {
                if (!X86Base.IsSupported || (X86Base.CpuId(1, 0).Ecx & (1 << 31)) == 0)
                {
                    return null;
                }

                var (_, ebx, ecx, edx) = X86Base.CpuId(0x40000000, 0);
                Span<int> id = [ebx, ecx, edx];
                return System.Text.Encoding.ASCII.GetString(System.Runtime.InteropServices.MemoryMarshal.AsBytes(id)).TrimEnd('\0');
            }
        }

        private static int CpuIdMaxLeaf => X86Base.CpuId(0, 0).Eax;
    }
}
