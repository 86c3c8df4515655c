using System.IO.Compression;

internal static class ExceptionSelectors
{
}
