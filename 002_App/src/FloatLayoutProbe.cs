using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct FloatLayoutProbe
{
    public static bool IsFloatLayoutValid;

    [FieldOffset(0)]
    private uint rawBits;

    [FieldOffset(0)]
    private float singleValue;

    static FloatLayoutProbe()
    {
        FloatLayoutProbe probe = default;
        probe.singleValue = 81679030f;

        IsFloatLayoutValid = probe.rawBits == 1285278295u;
    }
}
