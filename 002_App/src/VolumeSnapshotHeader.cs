/// <summary>
/// Immutable value holding three Guid identifiers, a version, a record kind, two offsets, two
/// unnamed longs and a maximum size. Each field is exposed unchanged through a get-only property,
/// and ToString renders the whole header as JSON.
/// </summary>
internal readonly struct VolumeSnapshotHeader
{

  private readonly global::System.Guid vssIdentifier;

  private readonly int version;

  private readonly RecordKind recordType;

  private readonly long currentOffset;

  private readonly long unknown1;

  private readonly long unknown2;

  private readonly long catalogOffset;

  private readonly long maximumSize;

  private readonly global::System.Guid volumeIdentifier;

  private readonly global::System.Guid shadowCopyStorageVolumeIdentifier;

  public global::System.Guid VSSIdentifier
  {
    get
    {
      return vssIdentifier;
    }
  }

  public int Version
  {
    get
    {
      return version;
    }
  }

  public RecordKind RecordType
  {
    get
    {
      return recordType;
    }
  }

  public long CurrentOffset
  {
    get
    {
      return currentOffset;
    }
  }

  public long Unknown1
  {
    get
    {
      return unknown1;
    }
  }

  public long Unknown2
  {
    get
    {
      return unknown2;
    }
  }

  public long CatalogOffset
  {
    get
    {
      return catalogOffset;
    }
  }

  public long MaximumSize
  {
    get
    {
      return maximumSize;
    }
  }

  public global::System.Guid VolumeIdentifier
  {
    get
    {
      return volumeIdentifier;
    }
  }

  public global::System.Guid ShadowCopyStorageVolumeIdentifier
  {
    get
    {
      return shadowCopyStorageVolumeIdentifier;
    }
  }

  public override string ToString()
  {
    // Default System.Text.Json options serialize the public properties rather than the private
    // fields. The JSON keys therefore keep the property names as written, such as VSSIdentifier
    // and Unknown1, and Guid values appear as strings.
    return global::System.Text.Json.JsonSerializer.Serialize(this);
  }

}
