using System;

namespace Ralverio.ImageMounter
{
    /// <summary>
    /// Creation flags of a virtual disk device. The device type sits in its own field
    /// (DeviceTypeMask); the rest are single bits. FakeDiskSignatureIfZero is the 0x20000 value
    /// the main window sets for the fake disk signature option.
    /// </summary>
    [Flags]
    public enum DeviceFlags : uint
    {
        None = 0,

        ReadOnly = 0x1,

        Removable = 0x2,

        DeviceTypeHD = 0x10,

        DeviceTypeFD = 0x20,

        DeviceTypeCD = 0x30,

        DeviceTypeMask = 0xF0,

        WriteOverlay = 0x10000,

        FakeDiskSignatureIfZero = 0x20000
    }
}
