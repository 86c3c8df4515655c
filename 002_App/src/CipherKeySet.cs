using System.Security.Cryptography;

internal abstract class CipherKeySet
{
    private readonly SymmetricAlgorithm[] algorithms;

    public CipherKeySet(byte[] password, byte[] salt)
    {
        var deriveBytes = new FallbackDeriveBytes(password, salt, 1);
        var result = new SymmetricAlgorithm[5];

        for (int i = 0; i < 5; i++)
        {
            var cipher = new CascadedCipher(new SymmetricAlgorithm[] { new SimpleBlockCipher() });
            cipher.Key = deriveBytes.GetBytes(cipher.KeySize / 8);
            cipher.IV = deriveBytes.GetBytes(cipher.GetIVSize() / 8);
            result[i] = cipher;
        }

        algorithms = result;
    }
}
