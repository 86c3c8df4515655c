using System;
using System.Security.Cryptography;

/// <summary>
/// Derives key bytes with the built-in RFC 2898 implementation and falls back to a managed
/// implementation when that fails.
/// </summary>
internal sealed class FallbackDeriveBytes : DeriveBytes
{
    /// <summary>
    /// Set when the built-in implementation has failed.
    /// </summary>
    private static volatile bool tryFipsBypass;

    /// <summary>
    /// The inner implementation.
    /// </summary>
    private DeriveBytes rfcDeriveBytes;

    /// <summary>
    /// The password.
    /// </summary>
    private readonly byte[] password;

    /// <summary>
    /// The initial salt.
    /// </summary>
    private readonly byte[] salt;

    /// <summary>
    /// The number of iterations.
    /// </summary>
    private readonly int iterations;

    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        this.password = password;
        this.salt = salt;
        this.iterations = iterations;

        if (!tryFipsBypass)
        {
            try
            {
                rfcDeriveBytes = new Rfc2898DeriveBytes(password, salt, iterations);
            }
            catch
            {
                tryFipsBypass = true;
            }
        }

        if (rfcDeriveBytes == null)
        {
            rfcDeriveBytes = new IteratedKeyDerivation(password, salt, iterations);
        }
    }

    public override byte[] GetBytes(int cb)
    {
        byte[]? result = null;

        if (!tryFipsBypass)
        {
            try
            {
                result = rfcDeriveBytes.GetBytes(cb);
            }
            catch
            {
                tryFipsBypass = true;
            }
        }

        if (result == null)
        {
            rfcDeriveBytes = new IteratedKeyDerivation(password, salt, iterations);
            result = rfcDeriveBytes.GetBytes(cb);
        }

        return result;
    }

    public override void Reset()
        => throw new NotSupportedException();
}
