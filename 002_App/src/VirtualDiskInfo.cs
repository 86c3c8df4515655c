/*
 * Holds a virtual disk's layout in a mutable struct: type flags, data offset, block and sector
 * sizes, partition extents and a settable size.
 */
using System;
using System.Collections.Generic;

internal partial struct VirtualDiskInfo : IEquatable<VirtualDiskInfo>
{
    private bool _isPrimaryType;
    private bool _isSparse;
    private long _dataOffset;
    private uint _blockSize;
    private bool _isDynamic;
    private bool _isReadOnly;
    private int _sectorSize;
    private IReadOnlyCollection<DiskExtent> _partitions;

    /// <summary>
    /// The readonly getter lets DiskSize be read on a readonly instance without copying the struct.
    /// </summary>
    public long DiskSize { readonly get; set; }
}
