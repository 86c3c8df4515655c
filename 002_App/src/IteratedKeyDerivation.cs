internal sealed partial class IteratedKeyDerivation : System.Security.Cryptography.DeriveBytes {
    private byte[] password;
    private byte[] salt;
    private int iterations;
    private readonly byte[] buffer;
    private readonly CipherBuffers cipherBuffers = new CipherBuffers();
    public IteratedKeyDerivation(byte[] password, byte[] salt, int iterations) {
        if ((password == null)) {
            throw new System.ArgumentNullException(((string)(ResourceStrings.tds(114897591))));
        }
        if ((salt == null)) {
            throw new System.ArgumentNullException(((string)(ResourceStrings.tds(114897538))));
        }
        if ((iterations < 1)) {
            throw new System.ArgumentException(((string)(ResourceStrings.tds(114897565))));
        }
        this.password = ((byte[])(password.Clone()));
        this.salt = ((byte[])(salt.Clone()));
        this.iterations = iterations;
        this.buffer = new byte[this.cipherBuffers.huv()];
    }
    public override byte[] GetBytes(int count) {
        int blockSize = this.cipherBuffers.huv();
        int offset, block, index;
        int blockCount = ((count + (blockSize - 1)) / blockSize);
        byte[] counter = new byte[4];
        byte[] result = new byte[(blockCount * blockSize)];
        offset = 0;
        this.cipherBuffers.huv(this.password);
        for (block = 1; (block <= blockCount); block = (block + 1)) {
            index = 3;
            while ((++counter[index] == 0)) {
                index = (index - 1);
            }
            this.kdo(this.salt, this.iterations, counter, result, offset);
            offset = (offset + blockSize);
        }
        if ((count < result.Length)) {
            byte[] truncated = new byte[count];
            System.Buffer.BlockCopy(((System.Array)(result)), 0, ((System.Array)(truncated)), 0, count);
            result = truncated;
        }
        return result;
    }
    public override void Reset() {
        throw new System.NotSupportedException();
    }
}
