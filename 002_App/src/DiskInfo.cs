using System;
using System.Collections.Generic;
using System.Text;

internal partial struct DiskInfo : System.IEquatable<DiskInfo>
{
    private bool isOffline;

    private bool isReadOnly;

    private long diskSize;

    private uint sectorSize;

    private bool isRemovable;

    private bool isMounted;

    private int partitionCount;

    private System.Collections.Generic.IReadOnlyCollection<LookupKey> keys;

    public DiskInfo(bool isOffline, bool isReadOnly, long diskSize, uint sectorSize, bool isRemovable, bool isMounted, int partitionCount,
        System.Collections.Generic.IReadOnlyCollection<LookupKey> keys)
    {
        this.isOffline = isOffline;
        this.isReadOnly = isReadOnly;
        this.diskSize = diskSize;
        this.sectorSize = sectorSize;
        this.isRemovable = isRemovable;
        this.isMounted = isMounted;
        this.partitionCount = partitionCount;
        this.keys = keys;
    }

    public long DiskSize
    {
        readonly get
        {
            ref readonly DiskInfo info = ref this;
            return info.diskSize;
        }
        set
        {
            this.diskSize = value;
        }
    }

    public override readonly string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.GetString(114819586));
        builder.Append(ResourceStrings.GetString(114895292));
        if (this.PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    public static bool operator !=(DiskInfo left, DiskInfo right)
    {
        DiskInfo first = left;
        return !(first == right);
    }

    public static bool operator ==(DiskInfo left, DiskInfo right)
    {
        DiskInfo second = right;
        return left.Equals(second);
    }

    public override readonly int GetHashCode()
    {
        ref readonly DiskInfo self = ref this;
        return ((((((((System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(self.isOffline) * -1521134295 +
                      System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.isReadOnly)) * -1521134295 +
                     System.Collections.Generic.EqualityComparer<long>.Default.GetHashCode(this.diskSize)) * -1521134295 +
                    System.Collections.Generic.EqualityComparer<uint>.Default.GetHashCode(this.sectorSize)) * -1521134295 +
                   System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.isRemovable)) * -1521134295 +
                  System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(this.isMounted)) * -1521134295 +
                 System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this.partitionCount)) * -1521134295 +
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyCollection<LookupKey>>
                    .Default.GetHashCode(this.keys)));
    }

    public override readonly bool Equals(object obj)
    {
        if (obj is DiskInfo)
        {
            ref readonly DiskInfo self = ref this;
            return self.Equals((DiskInfo)obj);
        }

        return false;
    }

    public readonly bool Equals(DiskInfo other)
    {
        if (System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isOffline, other.isOffline) &&
            System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isReadOnly, other.isReadOnly))
        {
            return System.Collections.Generic.EqualityComparer<long>.Default.Equals(this.diskSize, other.diskSize) &&
                   System.Collections.Generic.EqualityComparer<uint>.Default.Equals(this.sectorSize, other.sectorSize) &&
                   System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isRemovable, other.isRemovable) &&
                   System.Collections.Generic.EqualityComparer<bool>.Default.Equals(this.isMounted, other.isMounted) &&
                   System.Collections.Generic.EqualityComparer<int>.Default.Equals(this.partitionCount, other.partitionCount) &&
                   System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyCollection<LookupKey>>
                       .Default.Equals(this.keys, other.keys);
        }

        return false;
    }
}
