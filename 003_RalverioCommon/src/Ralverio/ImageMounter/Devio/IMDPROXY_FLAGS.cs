using System;

namespace Ralverio.ImageMounter.Devio;

/// <summary>
/// Flags that a devio proxy server reports in its answer to an information request. The field is
/// 64 bits wide on the wire and in the broadcast records that carry it.
/// </summary>
[Flags]
public enum IMDPROXY_FLAGS : ulong
{
    None = 0x0,

    /// <summary>
    /// The server refuses writes.
    /// </summary>
    IMDPROXY_FLAG_RO = 0x1,

    /// <summary>
    /// The server keeps serving the image after the client closes its connection, so raw block
    /// access through it can be reopened.
    /// </summary>
    IMDPROXY_FLAG_KEEP_OPEN = 0x20
}

/// <summary>
/// Request codes of the devio proxy protocol. Every request starts with one of these as a 64-bit
/// little-endian value.
/// </summary>
internal enum IMDPROXY_REQ : ulong
{
    IMDPROXY_REQ_NULL,
    IMDPROXY_REQ_INFO,
    IMDPROXY_REQ_READ,
    IMDPROXY_REQ_WRITE,
    IMDPROXY_REQ_CONNECT,
    IMDPROXY_REQ_CLOSE
}
