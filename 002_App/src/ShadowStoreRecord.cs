using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;

internal partial struct ShadowStoreRecord : IShadowCopyRecord
{
    private readonly Guid vssIdentifier;
    private readonly int version;
    private readonly RecordKind recordType;
    private readonly long relativeBlockOffset;
    private readonly long currentBlockOffset;
    private readonly long nextBlockOffset;
    private readonly long sizeOfInformation;
    private InfoBuffer information;
    private static readonly Guid visibleStoreIdentifier;
    private static readonly Guid hiddenStoreIdentifier;
    private readonly Guid storeInformationIdentifier;
    private readonly Guid shadowCopyIdentifier;
    private readonly Guid shadowCopySetIdentifier;
    private readonly int snapshotContext;
    private readonly int provider;
    private readonly int attributeFlags;
    private WriterBuffer writerBuffer;
    private static readonly int structSize;

    static unsafe ShadowStoreRecord()
    {
        visibleStoreIdentifier = new Guid(ResourceStrings.GetString(114902591));
        hiddenStoreIdentifier = new Guid(ResourceStrings.GetString(114902636));
        structSize = sizeof(ShadowStoreRecord);
    }

    public static int GetSize() => structSize;

    public static Guid HiddenStoreIdentifier() => hiddenStoreIdentifier;

    public static Guid VisibleStoreIdentifier() => visibleStoreIdentifier;

    public readonly Guid VSSIdentifier => vssIdentifier;

    public readonly int Version => version;

    public readonly RecordKind RecordType => recordType;

    public readonly long RelativeBlockOffset => relativeBlockOffset;

    public readonly long CurrentBlockOffset => currentBlockOffset;

    public readonly long NextBlockOffset => nextBlockOffset;

    public readonly long SizeOfInformation => sizeOfInformation;

    public readonly Guid StoreInformationIdentifier => storeInformationIdentifier;

    public readonly bool IsHidden => StoreInformationIdentifier == HiddenStoreIdentifier();

    public readonly bool IsVisible => StoreInformationIdentifier == VisibleStoreIdentifier();

    public readonly Guid ShadowCopyIdentifier => shadowCopyIdentifier;

    public readonly Guid ShadowCopySetIdentifier => shadowCopySetIdentifier;

    public readonly int SnapshotContext => snapshotContext;

    public readonly int Provider => provider;

    public readonly int AttributeFlags => attributeFlags;

    public override readonly string ToString()
    {
        return JsonSerializer.Serialize(this);
    }

    [StructLayout(LayoutKind.Sequential, Size = 72), UnsafeValueType]
    public struct InfoBuffer
    {
        public byte Entry;
    }

    [StructLayout(LayoutKind.Sequential, Size = 4), UnsafeValueType]
    public struct WriterBuffer
    {
        public byte Entry;
    }
}
