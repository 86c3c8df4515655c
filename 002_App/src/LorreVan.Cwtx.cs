using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Resolves resources to the assemblies that contain them.
/// </summary>
internal static class ResourceResolver
{
    /// <summary>
    /// The calling assembly.
    /// </summary>
    private static readonly Assembly myAssembly;

    /// <summary>
    /// Dictionary containing resource names.
    /// </summary>
    private static volatile Dictionary<string, AssemblyEntry>? Dic;

    [ThreadStatic]
    private static bool tStackOverflowBreaker;

    static ResourceResolver()
    {
        myAssembly = typeof(ResourceResolver).Assembly;
    }

    /// <summary>
    /// A resource name and the assembly that holds it.
    /// </summary>
    private sealed class AssemblyEntry
    {
        /// <summary>
        /// The resource name.
        /// </summary>
        private readonly string resourceName;

        /// <summary>
        /// The assembly containing the resource.
        /// </summary>
        private volatile Assembly? myResourceAssembly;

        internal AssemblyEntry(string resourceName)
        {
            this.resourceName = resourceName;
        }
    }
}
