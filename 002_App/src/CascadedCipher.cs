using System;
using System.Security.Cryptography;

internal sealed partial class CascadedCipher : SymmetricAlgorithm
{
    private readonly SymmetricAlgorithm[] algorithms;
    private readonly int firstBlockSize;

    public CascadedCipher(params SymmetricAlgorithm[] algorithms)
    {
        algorithms = (SymmetricAlgorithm[])algorithms.Clone();

        Array.Sort(algorithms, SortComparerHolder.sortComparison ??= SortComparerHolder.instance.Compare);

        this.algorithms = algorithms;

        var keySize = 0;

        foreach (var algorithm in algorithms)
        {
            keySize += algorithm.KeySize;
            algorithm.Mode = CipherMode.ECB;
            algorithm.Padding = PaddingMode.None;
        }

        BlockSizeValue = algorithms[algorithms.Length - 1].BlockSize;
        LegalBlockSizesValue = new[] { new KeySizes(BlockSizeValue, BlockSizeValue, 0) };
        KeySizeValue = keySize;
        LegalKeySizesValue = new[] { new KeySizes(keySize, keySize, 0) };
        firstBlockSize = algorithms[0].BlockSize;
        Mode = CipherMode.ECB;
        Padding = PaddingMode.None;
    }

    public override byte[] IV
    {
        get => base.IV;
        set => IVValue = (byte[])value.Clone();
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        => CreateTransform(rgbKey, rgbIV, false);

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        => CreateTransform(rgbKey, rgbIV, true);

    public override void GenerateIV() => throw new NotSupportedException();

    public override void GenerateKey() => throw new NotSupportedException();

    [Serializable]
    private sealed partial class SortComparerHolder
    {
        public static Comparison<SymmetricAlgorithm> sortComparison;

        public static readonly SortComparerHolder instance = new();
    }

    private sealed partial class CascadeTransform : ICryptoTransform, IDisposable
    {
        private readonly byte[] key;
        private readonly byte[] iv;
        private readonly SymmetricAlgorithm[] algorithms;
        private ICryptoTransform[] transforms;
        private readonly bool encrypt;
        private readonly int blockSize;

        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypt)
        {
            this.key = key;
            this.iv = iv;
            this.algorithms = algorithms;
            this.encrypt = encrypt;
            blockSize = algorithms[algorithms.Length - 1].BlockSize / 8;
        }

        public int InputBlockSize => blockSize;

        public int OutputBlockSize => blockSize;

        public bool CanTransformMultipleBlocks => true;

        public bool CanReuseTransform => true;

        public void Dispose()
        {
            if (transforms != null)
            {
                foreach (var transform in transforms)
                {
                    transform?.Dispose();
                }

                transforms = null;
            }
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            var outputBuffer = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, 0);
            return outputBuffer;
        }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);

            EnsureTransforms();

            if (encrypt)
            {
                Encrypt(outputBuffer, outputOffset, inputCount);
            }
            else
            {
                Decrypt(outputBuffer, outputOffset, inputCount);
            }

            return inputCount;
        }
    }
}
