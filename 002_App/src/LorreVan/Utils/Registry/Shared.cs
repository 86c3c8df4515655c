/*
 * Defines the numeric constants for reading registry hive data: signature values, bit flags for
 * keys, and the standard registry value type codes with their display names.
 */
namespace LorreVan.Utils.Registry
{
    using System;

    //-------------------------------------------------------------------------------
    [Serializable]
    internal enum MagicNumber
    {
        /// <summary>
        /// The first three signatures need 32 bits, while the record signatures below all fit in 16
        /// bits, so they must be compared at matching widths.
        /// </summary>
        BaseBlock = 1718052210,
        LogEntry = 1162638920,
        HiveBin = 1852400232,
        NKRecord = 27502,
        VKRecord = 27510,
        SKRecord = 27507,
        LFRecord = 26220,
        LHRecord = 26732,
        LIRecord = 26988,
        RIRecord = 26994,
        DBRecord = 25188
    }

    //-------------------------------------------------------------------------------
    [Serializable]
    [Flags]
    internal enum ObservedFlags : short
    {
        /// <summary>
        /// Each flag is a distinct power of two in a 16-bit field, so flags combine by bitwise OR;
        /// for example, HiveRoot | KeyNameASCII gives 36.
        /// </summary>
        VolatileKey = 1,
        MountPoint = 2,
        HiveRoot = 4,
        DeleteProtection = 8,
        Symlink = 16,
        KeyNameASCII = 32,
        PredefinedHandle = 64
    }

    //-------------------------------------------------------------------------------
    [Serializable]
    internal enum RegistryValueType : uint
    {
        /// <summary>
        /// Each Description attribute holds the standard REG_ name, so a display name can be read
        /// back through reflection on the member.
        /// </summary>
        [System.ComponentModel.Description("REG_NONE")]
        RegNone = 0,
        [System.ComponentModel.Description("REG_SZ")]
        RegSz = 1,
        [System.ComponentModel.Description("REG_EXPAND_SZ")]
        RegExpandSz = 2,
        [System.ComponentModel.Description("REG_BINARY")]
        RegBinary = 3,
        [System.ComponentModel.Description("REG_DWORD")]
        RegDWord = 4,
        [System.ComponentModel.Description("REG_DWORD_BIG_ENDIAN")]
        RegDWordBigEndian = 5,
        [System.ComponentModel.Description("REG_LINK")]
        RegLink = 6,
        [System.ComponentModel.Description("REG_MULTI_SZ")]
        RegMultiSz = 7,
        [System.ComponentModel.Description("REG_RESOURCE_LIST")]
        RegResourceList = 8,
        [System.ComponentModel.Description("REG_FULL_RESOURCE_DESCRIPTOR")]
        RegFullResourceDescriptor = 9,
        [System.ComponentModel.Description("REG_RESOURCE_REQUIREMENTS_LIST")]
        RegResourceRequirementList = 10,
        [System.ComponentModel.Description("REG_QWORD")]
        RegQWord = 11,
        /// <summary>
        /// EnumSize gets the implicit value 12, one past RegQWord, which equals the number of
        /// members defined before it; its description is REG_UNKNOWN.
        /// </summary>
        [System.ComponentModel.Description("REG_UNKNOWN")]
        EnumSize
    }
}
