/*
 * Immutable header record whose expression-bodied getters return readonly fields: three GUIDs, a
 * version, a record kind and five 64-bit values, among them two offsets and a maximum size.
 * Because the struct is readonly, no field can change after construction.
 */
using System;

internal readonly struct VolumeShadowHeader
{
	public Guid VSSIdentifier => this.vssIdentifier;

	public int Version => this.version;

	public RecordKind RecordType => this.recordType;

	public long CurrentOffset => this.currentOffset;

	/// <summary>
	/// Unknown1 and Unknown2 are returned exactly as stored, with no interpretation applied.
	/// </summary>
	public long Unknown1 => this.unknown1;

	public long Unknown2 => this.unknown2;

	public long CatalogOffset => this.catalogOffset;

	public long MaximumSize => this.maximumSize;

	public Guid VolumeIdentifier => this.volumeIdentifier;

	public Guid ShadowCopyStorageVolumeIdentifier => this.shadowCopyStorageVolumeIdentifier;

	private readonly Guid vssIdentifier;

	private readonly int version;

	private readonly RecordKind recordType;

	private readonly long currentOffset;

	private readonly long unknown1;

	private readonly long unknown2;

	private readonly long catalogOffset;

	private readonly long maximumSize;

	private readonly Guid volumeIdentifier;

	private readonly Guid shadowCopyStorageVolumeIdentifier;
}
