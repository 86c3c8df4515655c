using System;
using System.Collections.Generic;

public sealed class FileSystemCreationArgs(string imagePath, DiscUtils.FileSystemParameters fsParameters, IReadOnlyCollection<LookupKey> fileMetadata) : EventArgs
{
    private readonly string imagePath = imagePath;
    private readonly DiscUtils.FileSystemParameters fsParameters = fsParameters;
    private readonly IReadOnlyCollection<LookupKey> fileMetadata = fileMetadata;
    private bool succeeded, warning;
}
