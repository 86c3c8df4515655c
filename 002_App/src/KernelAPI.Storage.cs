using System;

internal readonly struct StoreFileHeader
{
	public readonly int FormatVersion;

	public readonly Guid StoreGuid;

	public readonly int Flags;

	public readonly Guid SecondaryGuid;

	public readonly int Sequence;

	public readonly int Checksum;

	public static readonly int StructSize;

	static unsafe StoreFileHeader()
	{
		StructSize = sizeof(StoreFileHeader);
	}
}
