using System;
using System.Collections.Generic;

internal readonly record struct SnapshotKey(
    string Name,
    RecordOwner Owner,
    Guid Id,
    IReadOnlyDictionary<string, ReadOnlyMemory<byte>> Attributes,
    Payload Payload);

public static class FilterCache
{
    private static readonly byte[] firstPattern;
    private static readonly byte[] secondPattern;
}
