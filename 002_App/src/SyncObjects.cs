using System.Runtime.CompilerServices;



using System.Runtime.ExceptionServices;

using System.Security;

internal static class SyncObjects
{

    public static readonly object Gate = new object();
}
