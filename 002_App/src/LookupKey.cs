using System;
using System.Collections.Generic;

/// <summary>
/// A BitLocker key protector: its identifier and type.
/// </summary>
public readonly partial struct LookupKey : IEquatable<LookupKey>
{
	private readonly Guid id;

	private readonly KeyProtector.KeyProtectorType type;

	public LookupKey(Guid id, KeyProtector.KeyProtectorType type)
	{
		this.id = id;
		this.type = type;
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(ResourceStrings.tds(114827328));
		stringBuilder.Append(ResourceStrings.tds(114895292));
		if (PrintMembers(stringBuilder))
		{
			stringBuilder.Append(' ');
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	public static bool operator !=(LookupKey left, LookupKey right)
	{
		return !(left == right);
	}

	public static bool operator ==(LookupKey left, LookupKey right)
	{
		return left.Equals(right);
	}

	public override int GetHashCode()
	{
		// The Guid hash is multiplied before the type hash is added, so swapping field values
		// gives a different hash. The arithmetic wraps on overflow.
		return EqualityComparer<Guid>.Default.GetHashCode(id) * -1521134295
			+ EqualityComparer<KeyProtector.KeyProtectorType>.Default.GetHashCode(type);
	}

	public override bool Equals(object obj)
	{
		// A null or non-LookupKey argument is unequal.
		if (!(obj is LookupKey))
		{
			return false;
		}
		return Equals((LookupKey)obj);
	}

	public bool Equals(LookupKey other)
	{
		if (!EqualityComparer<Guid>.Default.Equals(id, other.id))
		{
			return false;
		}
		return EqualityComparer<KeyProtector.KeyProtectorType>.Default.Equals(type, other.type);
	}

	private bool PrintMembers(System.Text.StringBuilder builder)
	{
		builder.Append(nameof(id)).Append(" = ").Append(id)
			.Append(", ").Append(nameof(type)).Append(" = ").Append(type);
		return true;
	}
}
