using System.Collections.Generic;
using System.Text;

/// <summary>
/// A 32-byte shadow-copy store block descriptor: the original offset of the block, its relative
/// (forwarded-to) offset, the offset of its saved copy in the store, its flags and its sector
/// bitmap.
/// </summary>
internal readonly partial struct DiskExtent2 : IComparable<DiskExtent2>, IEquatable<DiskExtent2>
{
	private readonly long offset;

	private readonly long length;

	private readonly long targetOffset;

	private readonly ExtentKind kind;

	private readonly uint flags;

	private static readonly int structSize;

	public DiskExtent2(long a, long e = 0L, long @as = 0L, ExtentKind by = 0, uint @do = 0u)
	{
		this.offset = a;
		this.length = e;
		this.targetOffset = @as;
		this.kind = by;
		this.flags = @do;
	}

	static unsafe DiskExtent2()
	{
		int num = sizeof(DiskExtent2);
		DiskExtent2.structSize = num;
	}

	public int CompareTo(DiskExtent2 a)
	{
		return this.offset.CompareTo(a.offset);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.tds(114902617));
		stringBuilder.Append(ResourceStrings.tds(114895292));
		if (this.PrintMembers(stringBuilder))
		{
			stringBuilder.Append(' ');
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	public static bool operator !=(DiskExtent2 a, DiskExtent2 e)
	{
		return !(a == e);
	}

	public static bool operator ==(DiskExtent2 a, DiskExtent2 e)
	{
		return a.Equals(e);
	}

	public override int GetHashCode()
	{
		return (((EqualityComparer<long>.Default.GetHashCode(this.offset) * -1521134295 + EqualityComparer<long>.Default.GetHashCode(this.length)) * -1521134295 + EqualityComparer<long>.Default.GetHashCode(this.targetOffset)) * -1521134295 + EqualityComparer<ExtentKind>.Default.GetHashCode(this.kind)) * -1521134295 + EqualityComparer<uint>.Default.GetHashCode(this.flags);
	}

	public override bool Equals(object a)
	{
		if (!(a is DiskExtent2))
		{
			return false;
		}
		return this.Equals((DiskExtent2)a);
	}

	public bool Equals(DiskExtent2 a)
	{
		if (!EqualityComparer<long>.Default.Equals(this.offset, a.offset) || !EqualityComparer<long>.Default.Equals(this.length, a.length) || !EqualityComparer<long>.Default.Equals(this.targetOffset, a.targetOffset) || !EqualityComparer<ExtentKind>.Default.Equals(this.kind, a.kind))
		{
			return false;
		}
		return EqualityComparer<uint>.Default.Equals(this.flags, a.flags);
	}

	public static int GetSize() => structSize;

	public long GetOriginalOffset() => offset;

	public long GetRelativeOffset() => length;

	public long GetStoreOffset() => targetOffset;

	public ExtentKind GetKind() => kind;

	public ExtentKind GetFlags() => kind;

	public uint GetBitmap() => flags;

	/// <summary>Where the saved copy of the block is read from.</summary>
	public long GetOffset() => targetOffset;

	/// <summary>Where a forwarded block is read from.</summary>
	public long GetTargetOffset() => length;

	/// <summary>Bit i set: sector i (512 bytes) of the 16 KiB block comes from this descriptor.</summary>
	public uint GetSectorMask() => flags;

	private bool PrintMembers(StringBuilder builder)
	{
		builder.Append(nameof(offset)).Append(" = ").Append(offset)
			.Append(", ").Append(nameof(length)).Append(" = ").Append(length)
			.Append(", ").Append(nameof(targetOffset)).Append(" = ").Append(targetOffset)
			.Append(", ").Append(nameof(kind)).Append(" = ").Append(kind)
			.Append(", ").Append(nameof(flags)).Append(" = ").Append(flags);
		return true;
	}
}
