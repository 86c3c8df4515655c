using System;
using System.Collections.Generic;
using System.Text;

internal readonly partial struct ContentKey : IEquatable<ContentKey>
{
	private readonly string name;
	private readonly string source;
	private readonly Revision revision;
	private readonly Guid id;
	private readonly DateTime timestamp;
	private readonly byte[] data;

	public ContentKey(string name, string source, Revision revision, Guid id, DateTime timestamp, byte[] data)
	{
		this.name = name;
		this.source = source;
		this.revision = revision;
		this.id = id;
		this.timestamp = timestamp;
		this.data = data;
	}

	public override string ToString()
	{
		var builder = new StringBuilder(ResourceStrings.GetString(114829774));
		builder.Append(ResourceStrings.GetString(114895292));
		if (PrintMembers(builder))
		{
			builder.Append(' ');
		}

		builder.Append('}');
		return builder.ToString();
	}

	public static bool operator !=(ContentKey left, ContentKey right) => !(left == right);

	public static bool operator ==(ContentKey left, ContentKey right) => left.Equals(right);

	public override int GetHashCode()
	{
		return ((((EqualityComparer<string>.Default.GetHashCode(name) * -1521134295
			+ EqualityComparer<string>.Default.GetHashCode(source)) * -1521134295
			+ EqualityComparer<Revision>.Default.GetHashCode(revision)) * -1521134295
			+ EqualityComparer<Guid>.Default.GetHashCode(id)) * -1521134295
			+ EqualityComparer<DateTime>.Default.GetHashCode(timestamp)) * -1521134295
			+ EqualityComparer<byte[]>.Default.GetHashCode(data);
	}

	public override bool Equals(object obj) => obj is ContentKey other && Equals(other);

	public bool Equals(ContentKey other)
	{
		return EqualityComparer<string>.Default.Equals(name, other.name)
			&& EqualityComparer<string>.Default.Equals(source, other.source)
			&& EqualityComparer<Revision>.Default.Equals(revision, other.revision)
			&& EqualityComparer<Guid>.Default.Equals(id, other.id)
			&& EqualityComparer<DateTime>.Default.Equals(timestamp, other.timestamp)
			&& EqualityComparer<byte[]>.Default.Equals(data, other.data);
	}
}
