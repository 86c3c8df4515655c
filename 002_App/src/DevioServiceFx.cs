using System;
using System.Collections.Generic;
using System.Text;
using Ralverio.ImageMounter.Devio.Server.Services;

internal readonly partial struct DiskServiceKey(IVirtualDiskService service, string name, int index) : IEquatable<DiskServiceKey>
{
    private readonly IVirtualDiskService service = service;
    private readonly string name = name;
    private readonly int index = index;

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(nameof(DiskServiceKey));
        sb.Append(" {");

        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }

        sb.Append('}');
        return sb.ToString();
    }

    public static bool operator !=(DiskServiceKey left, DiskServiceKey right) => !(left == right);

    public static bool operator ==(DiskServiceKey left, DiskServiceKey right) => left.Equals(right);

    public override int GetHashCode() => ((EqualityComparer<IVirtualDiskService>.Default.GetHashCode(service) * -1521134295) + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295 + EqualityComparer<int>.Default.GetHashCode(index);

    public override bool Equals(object? obj) => obj is DiskServiceKey other && Equals(other);

    public bool Equals(DiskServiceKey other) => EqualityComparer<IVirtualDiskService>.Default.Equals(service, other.service) && EqualityComparer<string>.Default.Equals(name, other.name) && EqualityComparer<int>.Default.Equals(index, other.index);

    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append(nameof(service)).Append(" = ").Append(service)
            .Append(", ").Append(nameof(name)).Append(" = ").Append(name)
            .Append(", ").Append(nameof(index)).Append(" = ").Append(index);
        return true;
    }
}
