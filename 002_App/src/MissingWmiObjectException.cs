using System;

/// <summary>
/// A WMI object that an operation needs was not found.
/// </summary>
internal sealed class MissingWmiObjectException : Exception
{
    public MissingWmiObjectException(string message)
        : base(message)
    {
    }
}
