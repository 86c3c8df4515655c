using System.Runtime.Intrinsics.X86;
using Ralverio.ImageMounter.IO.Native;

internal static partial class Importer
{
    /// <summary>
    /// Whether this machine runs as the root partition of a Microsoft hypervisor, so virtual
    /// machines can start here: the hypervisor interface is "Hv#1" (CPUID leaf 0x40000001) and
    /// grants CreatePartitions (leaf 0x40000003, EBX bit 0).
    /// </summary>
    public static bool IsHypervisorPresent()
        => NativeStruct.HypervisorId != null
            && X86Base.CpuId(0x40000001, 0).Eax == 0x31237648
            && (X86Base.CpuId(0x40000003, 0).Ebx & 1) != 0;
}
