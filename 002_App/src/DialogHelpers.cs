using System;

/// <summary>
/// Shared UI helper methods.
/// </summary>
internal static class DialogHelpers
{
    private static readonly Guid DialogId;
}
