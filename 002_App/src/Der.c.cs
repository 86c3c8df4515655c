using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
#pragma warning disable 1591

internal static partial class FileNativeMethods
{
    private static int fileOpCount;

    [DllImport("kernel32.dll", EntryPoint = "MoveFileEx")]
    private static extern bool MoveFileEx(string existingFileName, string newFileName, int flags);

    private static class FileOperationTypes
    {
        internal struct FileStreamHolder
        {
            private readonly string path;

            private FileStream stream;

            public FileStreamHolder(string filename)
            {
                this = default;
                path = filename;
            }
        }

        internal sealed class FileRunOptions
        {
            public string name;
            private string backupName;
            public string targetPath;
            public string sourcePath;
            public bool replaceExisting;
            public bool ignoreErrors;
            public bool isRequired;
            public bool isSystemFile;
            public bool isHidden;
            public bool isRunOnce;
            public string arguments;
            private string tag;
        }
    }

    private struct AssemblyIdentity
    {
        public Version AssemblyVersion;
        public bool hasVersion;
        public string name;
        public string culture;
        public bool hasCulture;
        public string publicKeyToken;
        public bool hasPublicKeyToken;

        public AssemblyIdentity(string fullName)
        {
            this = default;
            AssemblyVersion = new Version();
            name = string.Empty;

            string versionPrefix = ResourceStrings.GetString(115029552);
            string culturePrefix = ResourceStrings.GetString(115029519);
            string neutralCulture = ResourceStrings.GetString(115029534);
            string tokenPrefix = ResourceStrings.GetString(115029612);
            string nullToken = ResourceStrings.GetString(114847302);

            foreach (string part in fullName.Split(new char[] { ',' }))
            {
                string item = part.Trim();
                if (item.StartsWith(versionPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    AssemblyVersion = new Version(item.Substring(versionPrefix.Length));
                    hasVersion = true;
                }
                else if (item.StartsWith(culturePrefix, StringComparison.OrdinalIgnoreCase))
                {
                    culture = item.Substring(culturePrefix.Length);
                    if (culture.Equals(neutralCulture, StringComparison.OrdinalIgnoreCase))
                    {
                        culture = null;
                    }
                    hasCulture = true;
                }
                else if (item.StartsWith(tokenPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    publicKeyToken = item.Substring(tokenPrefix.Length);
                    if (publicKeyToken.Equals(nullToken, StringComparison.OrdinalIgnoreCase))
                    {
                        publicKeyToken = null;
                    }
                    hasPublicKeyToken = true;
                }
                else
                {
                    name = item;
                }
            }
        }
    }

    private static class AssemblyCache
    {
        internal static readonly Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>(StringComparer.Ordinal);
    }

    private sealed partial class Rc4State
    {
        private int index;

        private int swapIndex;

        private byte[] permutation = new byte[256];

        public Rc4State(byte[] key)
        {
            int keyLength = key.Length;

            index = 0;
            while (index < 256)
            {
                permutation[index] = (byte)index;
                index++;
            }
            index = swapIndex = 0;
            while (index < 256)
            {
                swapIndex = swapIndex + key[index % keyLength] + permutation[index] & 255;
                Swap(index, swapIndex);
                index++;
            }
        }
    }
}

internal sealed class PayloadBufferStream : BufferedByteSource
{
    private readonly PayloadSink sink;

    public PayloadBufferStream(BlockTransform2 transform, PayloadSink sink)
    {
        inputSource = transform;
        this.sink = sink;
        buffer = new byte[transform.GetBlockSize()];
        bufferPosition = 0;
    }
}

internal static class DeflateConstants
{
    public static readonly int BlockSize = 100000;
    public static readonly int MinLevel = 1;
    public static readonly int MaxLevel = 9;
    public static readonly int MaxMatch = 258;
    public static readonly int MinMatchCount = 23;
    public static readonly char NullChar = '\0';
    public static readonly char SoftDelimiter = '\u0001';
    public static readonly int GoodMatchThreshold = 6;
    public static readonly int MaxChainLength = 50;
    public static readonly int MinDistance = 4;
    public static readonly int OutputBufferCapacity = 2 + 900000 / MaxChainLength;
    public static readonly int MaxBitLength = 20;
    internal static readonly int MaxRetries = 1000;
}

internal sealed class CacheStore
{
    private Dictionary<SettingsKey, BlockCache> cache;

    private object syncLock = new object();

    public CacheStore()
    {
    }
}

internal sealed partial class DeflateState
{
    internal static readonly int[] BaseLengths;
    private BlockType blockType;
    internal int inputPosition;
    internal int outputPosition;
    internal int bitBuffer;
    internal int[] headTable;
    internal int windowPosition;
    internal ProtocolSession sink;
    internal int blockStart;
    internal int matchCount;
    internal int[] lengthTable;
    internal byte[] buffer;
    internal int bufferSize;
    internal int bytesWritten;
    internal int bitCount;
    internal object source;
    internal uint checksum;
    internal int[] codeBuffer = new int[1];
    internal int[] extraBitsBuffer = new int[1];
    internal TreeBuilder treeBuilder = new TreeBuilder();
    internal ChecksumState checksumState = new ChecksumState();

    internal DeflateState(ProtocolSession strm, object compressor, int bufferSize)
    {
        sink = strm;
        lengthTable = new int[4320];
        buffer = new byte[bufferSize];
        this.bufferSize = bufferSize;
        source = compressor;
        blockType = BlockType.None;
        Initialize();
    }
}

public readonly partial struct SessionRecord : IEquatable<SessionRecord>
{
    private readonly long rows;

    private readonly long affectedRows;

    private readonly TimeSpan executionTime;

    private readonly string opType;

    private readonly string entityType;

    private readonly bool batchingSupported;

    private readonly PasswordKind kind;

    public SessionRecord(long rows, long affectedRows, TimeSpan executionTime, string opType, string entityType, bool batchingSupported, PasswordKind kind)
    {
        this.rows = rows;
        this.affectedRows = affectedRows;
        this.executionTime = executionTime;
        this.opType = opType;
        this.entityType = entityType;
        this.batchingSupported = batchingSupported;
        this.kind = kind;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder("Par6 { ");
        builder.Append("Rows = ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    public static bool operator !=(SessionRecord left, SessionRecord right) => !(left == right);

    public static bool operator ==(SessionRecord left, SessionRecord right) => left.Equals(right);

    public override int GetHashCode()
    {
        int hash = EqualityComparer<long>.Default.GetHashCode(rows);
        hash = hash * -1521134295 + EqualityComparer<long>.Default.GetHashCode(affectedRows);
        hash = hash * -1521134295 + EqualityComparer<TimeSpan>.Default.GetHashCode(executionTime);
        hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(opType);
        hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(entityType);
        hash = hash * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(batchingSupported);
        hash = hash * -1521134295 + EqualityComparer<PasswordKind>.Default.GetHashCode(kind);
        return hash;
    }

    public override bool Equals(object obj) => obj is SessionRecord other && Equals(other);

    public bool Equals(SessionRecord other)
    {
        return EqualityComparer<long>.Default.Equals(rows, other.rows)
            && EqualityComparer<long>.Default.Equals(affectedRows, other.affectedRows)
            && EqualityComparer<TimeSpan>.Default.Equals(executionTime, other.executionTime)
            && EqualityComparer<string>.Default.Equals(opType, other.opType)
            && EqualityComparer<string>.Default.Equals(entityType, other.entityType)
            && EqualityComparer<bool>.Default.Equals(batchingSupported, other.batchingSupported)
            && EqualityComparer<PasswordKind>.Default.Equals(kind, other.kind);
    }
}

#pragma warning restore 1591
