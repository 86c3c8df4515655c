using System;
using System.Text.Json;

internal readonly struct StoreRecord : IStoreRecord, IStoreRecord2
{
	private readonly long recordType;

	private readonly long storeBlockListOffset;

	private readonly Guid storeIdentifier;

	private readonly long storeHeaderOffset;

	private readonly long storeBlockRangeListOffset;

	private readonly long storeCurrentBitmapOffset;

	private readonly long ntfsMetadataFileReference;

	private readonly long allocatedSize;

	private readonly long storePreviousBitmapOffset;

	private readonly long unknown;

	public long RecordType
	{
		get
		{
			return recordType;
		}
	}

	public long StoreBlockListOffset
	{
		get
		{
			return storeBlockListOffset;
		}
	}

	public Guid StoreIdentifier
	{
		get
		{
			return storeIdentifier;
		}
	}

	public long StoreHeaderOffset
	{
		get
		{
			return storeHeaderOffset;
		}
	}

	public long StoreBlockRangeListOffset
	{
		get
		{
			return storeBlockRangeListOffset;
		}
	}

	public long StoreCurrentBitmapOffset
	{
		get
		{
			return storeCurrentBitmapOffset;
		}
	}

	public long NtfsMetadataFileReference
	{
		get
		{
			return ntfsMetadataFileReference;
		}
	}

	public long AllocatedSize
	{
		get
		{
			return allocatedSize;
		}
	}

	public long StorePreviousBitmapOffset
	{
		get
		{
			return storePreviousBitmapOffset;
		}
	}

	public long Unknown
	{
		get
		{
			return unknown;
		}
	}

	public override string ToString()
	{
		return JsonSerializer.Serialize(this);
	}
}
