using System;
using System.ComponentModel;

namespace LorreVan.Utils.Registry
{
    /// <summary>Enumerates possible header and bin magic numbers</summary>
    [Serializable]
    internal enum MagicNumber : int
    {
        /// <summary>Base block "regf"</summary>
        BaseBlock = 0x66676572,
        /// <summary>Log entry "HvLE"</summary>
        LogEntry = 0x454C7648,
        /// <summary>Hive bin "hbin"</summary>
        HiveBin = 0x6e696268,
        /// <summary>NK record "nk"</summary>
        NKRecord = 0x6b6e,
        /// <summary>VK record "vk"</summary>
        VKRecord = 0x6b76,
        /// <summary>SK record "sk"</summary>
        SKRecord = 0x6b73,
        /// <summary>LF entry "lf", 0x666c</summary>
        LFRecord = 0x666c,
        /// <summary>LH entry "lh", 0x686c</summary>
        LHRecord = 0x686c,
        /// <summary>LI entry "li", 0x696c</summary>
        LIRecord = 0x696c,
        /// <summary>RI entry "ri", 0x6972</summary>
        RIRecord = 0x6972,
        /// <summary>DB entry "db", 0x6264</summary>
        DBRecord = 0x6264
    }

    /// <summary>Enumerates possible observed registry flags</summary>
    [Serializable]
    [Flags]
    internal enum ObservedFlags : short
    {
        /// <summary>Key is volatile (discarded on unmount or reboot)</summary>
        VolatileKey = 0x1,
        /// <summary>Key is a mount point (a link from another hive)</summary>
        MountPoint = 0x2,
        /// <summary>Key is hive root</summary>
        HiveRoot = 0x4,
        /// <summary>Key has delete protection</summary>
        DeleteProtection = 0x8,
        /// <summary>Key has symbolic link</summary>
        Symlink = 0x10,
        /// <summary>Key name is ascii</summary>
        KeyNameASCII = 0x20,
        /// <summary>Predefined handle</summary>
        PredefinedHandle = 0x40
    }

    /// <summary>Enumerates value types</summary>
    [Serializable]
    internal enum RegistryValueType : uint
    {
        /// <summary>No type</summary>
        [Description("REG_NONE")]
        RegNone = 0,
        /// <summary>String</summary>
        [Description("REG_SZ")]
        RegSz = 1,
        /// <summary>String with unexpended references</summary>
        [Description("REG_EXPAND_SZ")]
        RegExpandSz = 2,
        /// <summary>Binary data</summary>
        [Description("REG_BINARY")]
        RegBinary = 3,
        /// <summary>DWORD</summary>
        [Description("REG_DWORD")]
        RegDWord = 4,
        /// <summary>Big-endian DWORD</summary>
        [Description("REG_DWORD_BIG_ENDIAN")]
        RegDWordBigEndian = 5,
        /// <summary>Symbolic link</summary>
        [Description("REG_LINK")]
        RegLink = 6,
        /// <summary>Multistring</summary>
        [Description("REG_MULTI_SZ")]
        RegMultiSz = 7,
        /// <summary>Resource list</summary>
        [Description("REG_RESOURCE_LIST")]
        RegResourceList = 8,
        /// <summary>Full resource descriptor</summary>
        [Description("REG_FULL_RESOURCE_DESCRIPTOR")]
        RegFullResourceDescriptor = 9,
        /// <summary>Resource requirements list</summary>
        [Description("REG_RESOURCE_REQUIREMENTS_LIST")]
        RegResourceRequirementList = 10,
        /// <summary>64-bit (8-byte) number</summary>
        [Description("REG_QWORD")]
        RegQWord = 11,
        /// <summary>Enumerate limit</summary>
        [Description("REG_UNKNOWN")]
        EnumSize = 12,
    } 
}
