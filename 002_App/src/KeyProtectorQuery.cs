// Plain stand-in for the obfuscator runtime's start-up hook that the program's handles call when
// they are made. Like SharedHandle, it would run hidden code that the code does not hold: here it
// runs nothing.
internal static partial class KeyProtectorQuery
{
    internal static void H()
    {
    }
}
