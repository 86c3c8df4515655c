/*
 * Serializable exception that carries a DeviceError value alongside the usual exception data.
 */
using System;

[Serializable]
internal sealed class DeviceException : Exception
{
    private DeviceError Error;
}
