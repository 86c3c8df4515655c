/*
 * Describes an image: header, format and metadata, raw header bytes, identifier, name, description
 * and extra data as memory, plus validity and a buffer.
 */
using System;

internal sealed class ImageDescriptor
{
    private ImageHeader Header;
    private ImageFormat Format;
    private ReadOnlyMemory<byte> HeaderBytes;
    private ImageMetadata Metadata;
    private ReadOnlyMemory<byte> Identifier;
    private ReadOnlyMemory<byte> Name;
    private ReadOnlyMemory<byte> Description;
    private ReadOnlyMemory<byte> Extra;
    private bool IsValid;
    private byte[] Buffer;
}
