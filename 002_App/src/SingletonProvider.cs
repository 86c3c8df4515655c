using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static partial class SingletonProvider
{
    private static DescriptorTable sharedTable;

    [ThreadStatic]
    private static Stream cachedStream;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static SharedHandle GetShared()
    {
        var wasNull = false;

        if (sharedTable is null)
        {
            sharedTable = new DescriptorTable();
            wasNull = true;
        }

        var ret = new SharedHandle(sharedTable);

        if (wasNull)
            pjv(ret);

        return ret;
    }
}
