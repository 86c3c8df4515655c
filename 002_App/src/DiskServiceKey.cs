/*
 * Equatable key that pairs a virtual disk service with a name and a number.
 */
using System;
using Ralverio.ImageMounter.Devio.Server.Services;

internal readonly partial struct DiskServiceKey : IEquatable<DiskServiceKey>
{
    private readonly IVirtualDiskService Service;
    private readonly string Name;
    private readonly int Number;
}
