using System;
using System.Security.Cryptography;

internal static class HashAlgorithmCache
{
    [ThreadStatic]
    private static MD5 md5;

    [ThreadStatic]
    private static SHA1 sha1;

    [ThreadStatic]
    private static SHA256 sha256;
}
