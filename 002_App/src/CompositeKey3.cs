using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Microsoft.Win32.SafeHandles;
using static System.Runtime.CompilerServices.RuntimeHelpers;

internal readonly partial struct CompositeKey3 : IEquatable<CompositeKey3>
{
    readonly string SpecialFile;
    readonly string RegularFile;
    readonly string ReadOnly;
    readonly string Remote;

    public CompositeKey3(string SpecialFile, string RegularFile, string ReadOnly, string Remote)
    {
        this.SpecialFile = SpecialFile;
        this.RegularFile = RegularFile;
        this.ReadOnly = ReadOnly;
        this.Remote = Remote;
    }

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder(nameof(CompositeKey3));
        sb.Append(" { ");

        if (Init(sb))
            sb.Append(' ');

        sb.Append('}');

        return sb.ToString();
    }

    private bool Init(System.Text.StringBuilder builder)
    {
        builder.Append("SpecialFile = ").Append(SpecialFile)
            .Append(", RegularFile = ").Append(RegularFile)
            .Append(", ReadOnly = ").Append(ReadOnly)
            .Append(", Remote = ").Append(Remote);
        return true;
    }

    public static bool operator !=(CompositeKey3 left, CompositeKey3 right)
    {
        return !(left == right);
    }

    public static bool operator ==(CompositeKey3 left, CompositeKey3 right)
    {
        return left.Equals(right);
    }

    public override int GetHashCode()
    {
        return EqualityComparer<string>.Default.GetHashCode(SpecialFile) * -1521134295 +
               EqualityComparer<string>.Default.GetHashCode(RegularFile) * -1521134295 +
               EqualityComparer<string>.Default.GetHashCode(ReadOnly) * -1521134295 +
               EqualityComparer<string>.Default.GetHashCode(Remote);
    }

    public override bool Equals(object obj)
    {
        if (obj is CompositeKey3)
        {
            return Equals((CompositeKey3)obj);
        }

        return false;
    }

    public bool Equals(CompositeKey3 other)
    {
        return EqualityComparer<string>.Default.Equals(this.SpecialFile, other.SpecialFile) &&
               EqualityComparer<string>.Default.Equals(this.RegularFile, other.RegularFile) &&
               EqualityComparer<string>.Default.Equals(this.ReadOnly, other.ReadOnly) &&
               EqualityComparer<string>.Default.Equals(this.Remote, other.Remote);
    }
}
