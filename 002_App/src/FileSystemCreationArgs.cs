using System;
using System.Collections.Generic;

public sealed class FileSystemCreationArgs(string imagePath, DiscUtils.FileSystemParameters fsParameters, IReadOnlyCollection<LookupKey> fileMetadata) : EventArgs
{
    private readonly string imagePath = imagePath;
    private readonly DiscUtils.FileSystemParameters fsParameters = fsParameters;
    private readonly IReadOnlyCollection<LookupKey> fileMetadata = fileMetadata;
    private bool succeeded, warning;

    /// <summary>
    /// Marks a later round, after an earlier key failed.
    /// </summary>
    public void SetRetry(bool value) => warning = value;

    /// <summary>
    /// True unless the handler reported a key to try.
    /// </summary>
    public bool IsCanceled() => !succeeded;
}
