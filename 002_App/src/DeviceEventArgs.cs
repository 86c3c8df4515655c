/*
 * Event data for a device: number, removal flag, status, properties, path, size and offset.
 */
using System;

internal class DeviceEventArgs : EventArgs
{
    private int DeviceNumber;
    private bool Removed;
    private DeviceStatus Status;
    private DeviceProperties Properties;
    private string Path;
    private long Size;
    private long Offset;
}
