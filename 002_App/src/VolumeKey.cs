/*
 * Groups a volume's GUID, drive letters, label and size values into one value-compared key.
 */
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using DiscUtils;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Ralverio.ImageMounter.Collections;
using Ralverio.ImageMounter.IO;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;
using LTRData.Extensions.Buffers;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using LorreVan.Utils.ViewClass;
using Ralverio.ImageMounter.IO.Streams;

/// <summary>
/// The record struct generates equality over all six fields using
/// EqualityComparer&lt;T&gt;.Default. The object-typed size fields therefore compare through the
/// boxed values' Equals, and two keys match only when every field matches.
/// </summary>
internal readonly record struct VolumeKey : IEquatable<VolumeKey>
{
    private readonly Guid uniqueVolumeGuid;
    private readonly string driveLetters;
    private readonly string volumeLabel;
    private readonly object volumeSize;
    private readonly object bytesTotal;
    private readonly object bytesFree;
}
