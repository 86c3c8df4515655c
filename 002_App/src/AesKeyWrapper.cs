/*
 * Declares a SymmetricAlgorithm subclass that holds one static initial value shared by all
 * instances, with a nested ICryptoTransform that keeps a key and an encrypt flag.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class AesKeyWrapper : SymmetricAlgorithm
{
    private static byte[] _initialValue;

    private sealed partial class CryptoTransform : ICryptoTransform, IDisposable
    {
        private byte[] _key;
        private bool _encrypt;

        public int InputBlockSize { get; }

        public int OutputBlockSize { get; }

        public bool CanTransformMultipleBlocks { get; }

        public bool CanReuseTransform { get; }
    }
}
