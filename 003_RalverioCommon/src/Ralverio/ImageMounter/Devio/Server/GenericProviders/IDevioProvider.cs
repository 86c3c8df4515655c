using System;

namespace Ralverio.ImageMounter.Devio.Server.GenericProviders;

/// <summary>
/// Reads and writes the blocks of an image for a devio service, at absolute offsets.
/// </summary>
public interface IDevioProvider : IDisposable
{
    long Length { get; }

    uint SectorSize { get; }

    bool CanWrite { get; }

    /// <summary>
    /// Returns the number of bytes read, short only at the image's end.
    /// </summary>
    int Read(Span<byte> buffer, long fileOffset);

    /// <summary>
    /// Returns the number of bytes written.
    /// </summary>
    int Write(ReadOnlySpan<byte> buffer, long fileOffset);
}
