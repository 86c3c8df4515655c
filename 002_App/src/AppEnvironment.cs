using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Ralverio.ImageMounter.IO.Native;

internal static partial class AppEnvironment
{
    private static readonly TimeSpan startupUptime;
    private static readonly Process currentProcess;
    private static readonly Assembly? entryAssembly;
    private static readonly string? assemblyLocation;
    private static readonly string? fileVersionString;
    private static readonly Version? fileVersion;
    private static readonly string? companyName;
    private static readonly string? copyright;
    private static readonly string? productName;
    private static readonly string? legalCopyright;
    private static readonly TimeZoneInfo timeZone;
    private static readonly Version? assemblyVersion;
    private static OptionalHashCode primaryHashCode;
    private static OptionalHashCode secondaryHashCode;
    private static PropertyChangedEventHandler? staticPropertyChanged;
    private static Dictionary<string, string[]>? commandLineOptions;
    private static bool initialized;
    private static bool optionsParsed;
    private static CachedText cachedText;
    private static readonly string commonDataPath;
    private static readonly string publicDataPath;
    private static readonly CachedText firstCachedText;
    private static readonly CachedText secondCachedText;

    internal static readonly string[] ConfigNames;

    [LibraryImport("kernel32")]
    [SupportedOSPlatform("windows")]
    internal static partial nint GetConsoleWindow();

    [DllImport("user32", ExactSpelling = true)]
    internal static extern int EnableWindow(nint hWnd, int enable);

    static AppEnvironment()
    {
        startupUptime = NativeFileIO.SystemUptime;
        currentProcess = Process.GetCurrentProcess();
        entryAssembly = Assembly.GetEntryAssembly();
        assemblyLocation = GetEntryAssembly()?.Location;
        fileVersionString = GetEntryAssembly()?.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
        fileVersion = GetFileVersionString() != null ? new Version(GetFileVersionString()) : null;
        companyName = GetEntryAssembly()?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
        copyright = GetEntryAssembly()?.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
        productName = GetEntryAssembly()?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        legalCopyright = GetEntryAssembly()?.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
        timeZone = TimeZoneInfo.FindSystemTimeZoneById(ResourceStrings.GetString(114898099));
        assemblyVersion = GetEntryAssembly()?.GetName().Version;
        primaryHashCode = new OptionalHashCode("Z*CXA[C*KQ");
        commonDataPath = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceStrings.GetString(114898065));
        publicDataPath = Path.Join(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments).AsSpan()), ResourceStrings.GetString(114898065));
        InitializeCachedTexts(ref firstCachedText, ref secondCachedText);
        ConfigNames = [ResourceStrings.GetString(114898123), ResourceStrings.GetString(114898116)];
    }

    private static Assembly? GetEntryAssembly() => entryAssembly;

    private static string? GetFileVersionString() => fileVersionString;

    /// <summary>
    /// The program's version: its file version, else its assembly version.
    /// </summary>
    internal static Version? GetVersion() => fileVersion ?? assemblyVersion;

    /// <summary>
    /// Product name and version, as the licence box shows them.
    /// </summary>
    internal static string GetProductText() => $"{productName} {GetVersion()}";

    private static void InitializeCachedTexts(ref CachedText first, ref CachedText second)
    {
        var arguments = new object[] { first, second };
        var provider = SingletonProvider.GetShared();
        var stream = SingletonProvider.GetResourceStream();

        try
        {
            provider.Invoke(stream, "e[DlmZa-jD", arguments);
        }
        finally
        {
            first = (CachedText)arguments[0];
            second = (CachedText)arguments[1];
        }
    }

    /// <summary>
    /// The licence state, which the create-disk calls pass as their forceNew; nothing reads it
    /// there.
    /// </summary>
    internal static bool GetSettings() => aeri;
}
