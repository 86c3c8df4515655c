internal sealed partial class TextStreamReader : System.IDisposable
{
    private SeekableStreamBase stream;
    private byte[] buffer;
    private System.Text.Decoder decoder;
    private byte[] charBytes;
    private char[] singleChar;
    private char[] charBuffer;
    private int maxCharsSize;
    private bool twoBytesPerChar;
    private bool isByteArrayStream;
    private byte[] readBuffer;
    private System.IO.MemoryStream memoryStream;
    private System.IO.BinaryReader binaryReader;

    private TextStreamReader(SeekableStreamBase input, System.Text.Encoding encoding)
    {
        if (input == null)
            throw new System.ArgumentNullException();

        if (encoding == null)
            throw new System.ArgumentNullException();

        if (!input.IsReadable())
            throw new System.ArgumentException();

        this.stream = input;
        this.decoder = encoding.GetDecoder();
        this.maxCharsSize = encoding.GetMaxCharCount(128);

        int minBufferSize = encoding.GetMaxByteCount(1);
        if (minBufferSize < 16)
            minBufferSize = 16;

        this.buffer = new byte[minBufferSize];
        this.charBuffer = null;
        this.charBytes = null;
        this.twoBytesPerChar = encoding is System.Text.UnicodeEncoding;
        this.isByteArrayStream = this.stream is ByteArrayStream;
    }
}
