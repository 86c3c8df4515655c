using System;

/// <summary>
/// A shadow-copy catalog entry of type 2: the size of the volume a snapshot covers and the time it
/// was made.
/// </summary>
internal readonly struct Context : IStoreRecord
{
    private readonly long recordType;

    private readonly long volumeSize;

    private readonly Guid storeIdentifier;

    private readonly long sequenceNumber;

    private readonly long flags;

    private readonly long creationTime;

    public long RecordType => recordType;

    public long VolumeSize => volumeSize;

    public DateTime CreationTime => DateTime.FromFileTimeUtc(creationTime);
}
