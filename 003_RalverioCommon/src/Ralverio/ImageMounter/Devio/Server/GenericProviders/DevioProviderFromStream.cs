using System;
using System.IO;

namespace Ralverio.ImageMounter.Devio.Server.GenericProviders;

/// <summary>
/// Serves the blocks of a seekable stream, such as an image file or a <see cref="Client.DevioTcpStream"/>.
/// </summary>
public class DevioProviderFromStream : IDevioProvider
{
    private readonly bool ownsStream;

    public DevioProviderFromStream(Stream stream, bool ownsStream)
    {
        ArgumentNullException.ThrowIfNull(stream);
        BaseStream = stream;
        this.ownsStream = ownsStream;
    }

    public Stream BaseStream { get; }

    public long Length => BaseStream.Length;

    public uint SectorSize { get; set; } = 512;

    public bool CanWrite => BaseStream.CanWrite;

    public int Read(Span<byte> buffer, long fileOffset)
    {
        lock (BaseStream)
        {
            BaseStream.Position = fileOffset;
            var total = 0;

            while (total < buffer.Length)
            {
                var read = BaseStream.Read(buffer[total..]);

                if (read <= 0)
                {
                    break;
                }

                total += read;
            }

            return total;
        }
    }

    public int Write(ReadOnlySpan<byte> buffer, long fileOffset)
    {
        lock (BaseStream)
        {
            BaseStream.Position = fileOffset;
            BaseStream.Write(buffer);
            return buffer.Length;
        }
    }

    public void Dispose()
    {
        if (ownsStream)
        {
            BaseStream.Dispose();
        }

        GC.SuppressFinalize(this);
    }
}
