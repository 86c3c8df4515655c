using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

[Guid("ebc25cf6-9120-4283-b972-0e5520d00004")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed partial class FileRecord2
{
    private short versionMajor;
    private short versionMinor;
    private int versionBuild;
    private short headerLength;
    private short recordLength;
    private short fieldCount;

    private HeaderBlock header;
    private NodeReference node;
    private CursorState cursor;
    private Encoding encoding;
    private Encoding alternateEncoding;
    private FileHeader fileHeader;
    private PrimaryChannel primaryChannel;
    private PrimaryChannel secondaryChannel;
    private ChannelBuffer primaryBuffer;
    private ChannelBuffer secondaryBuffer;
    private short columnWidth;

    internal DateTime CreatedAt;
    private bool hasModifiedAt;
    private DateTime modifiedAt;
    private DateTime accessedAt;
    private DateTime printedAt;
    private bool isLocked;
    private bool isHidden;

    internal string Title;
    private string subject;
    internal short Columns;
    internal short Rows;
    internal short Sheets;
    private short activeSheet;
    private BlockFactory blockFactory;
    internal string Label;
    private bool hasPassword;
    private byte[] passwordHash;
    internal long Size;
    internal long Offset;
    internal long Capacity;
    internal int Index;
    private bool isAligned;
    internal int Length;
    internal byte[] Bytes;
    private bool isCompressed;
    private bool isEncrypted;
    private bool isSigned;
    private bool isReadOnly;
    private uint checksum;
    private Encoding outputEncoding;
    internal ProgressHandler Style;
    private byte[] scratch;
    internal long Position;
    private long readPosition;
    private long writePosition;
    private int readCount;
    private int writeCount;
    internal bool IsDeleted;
    private uint attributes;
    internal string Path;
    internal FileKind Kind;
    internal AccessMode Access;
    internal AccessMode ShareAccess;
    internal byte[] Content;
    internal System.IO.Stream Stream;
    private System.IO.Stream innerStream;
    private long? streamLength;
    private bool leaveOpen;
    private bool disposed;
    private bool isOpen;
    private bool? canSeek;
    private bool? canWrite;
    private bool ownsStream;
    private FormatParser parser;
    private StreamWriter2 writer;
    private StreamReader2 reader;
    private PayloadCodec codec;
    private System.IO.Stream payloadStream;
    private int payloadVersion;

    private bool autoFlush = true;
    private bool validate = true;
    private long lastPosition = -1L;
    private object syncRoot = new object();

    public FileRecord2()
    {
        Sheets = 8;
        blockFactory = BlockFactory.Standard;
        Access = AccessMode.None;
        Kind = default;
        this.SetEncoding(CodePagesEncodingProvider.Instance.GetEncoding(1252));
        this.SetFileHeader(default);
    }

    private static Encoding defaultEncoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);

    private static DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static DateTime fileTimeEpoch = DateTime.FromFileTimeUtc(0L);

    private static DateTime minimumDate = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(114843013), GetDescription());
    }

    private sealed class PatternHolder
    {
        private static Regex pattern = new Regex(ResourceStrings.GetString(114842571));

        private static int counter = 0;
    }

    private sealed class ChunkHeader
    {
        public int Count;
        public long Position;
        public byte[] Data;
        public int Length;
    }

    private sealed class ChunkBuffer
    {
        public byte[] Buffer;
        public int Start;
        public int Size;
    }

    private delegate T ValueFactory<T>();
}
