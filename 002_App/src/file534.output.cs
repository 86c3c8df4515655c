/*
 * Holds an image's name, link and description as one immutable value.
 */
using System;

internal sealed record ImageReference(string Name, Uri Link, string Description);
