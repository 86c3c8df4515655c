/// <summary>
/// libbfio handle flags, passed to libbfio_handle_initialize as one byte.
/// </summary>
internal enum HandleFlags : byte
{
    /// <summary>The bfio handle frees its io handle when it is freed.</summary>
    IoHandleManaged = 1,
}
