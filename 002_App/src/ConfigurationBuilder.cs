using System;
using System.Collections.Generic;
using Ralverio.ImageMounter.IO.Native;
using DiscUtils.Core.WindowsSecurity;

public sealed class ConfigurationBuilder
{
    private readonly MountedDiskStateView view;
    private readonly List<string> firstList;
    private readonly List<string> secondList;
    private readonly List<string> thirdList;
    private bool firstOption;
    private bool secondOption;
    private bool thirdOption;
    private bool fourthOption;
    private readonly List<string> fourthList;
    private string text;
    private readonly List<(string, bool)> flaggedEntriesOne;
    private readonly List<(string, bool)> flaggedEntriesTwo;
    private bool fifthOption;
    private bool sixthOption;
    private readonly List<FileSecurityInfo> fileSecurityEntries;
    private readonly List<(SecurityIdentifier, string)> securityIdentifiers;
    private readonly List<DiskIdentity> diskIdentities;
    private string name;
    private VirtualDiskHost host;
    private readonly List<string> fifthList;
    private int count;
    private readonly List<string> sixthList;
    private readonly List<(string, long?)> sizedEntries;
    private bool seventhOption;
    private (string, IMAGE_FILE_MACHINE, Version)[] machineEntries;

    public ConfigurationBuilder(MountedDiskStateView view)
    {
        this.view = view;
        firstList = new List<string>();
        secondList = new List<string>();
        thirdList = new List<string>();
        fourthList = new List<string>();
        flaggedEntriesOne = new List<(string, bool)>();
        flaggedEntriesTwo = new List<(string, bool)>();
        fileSecurityEntries = new List<FileSecurityInfo>();
        securityIdentifiers = new List<(SecurityIdentifier, string)>();
        diskIdentities = new List<DiskIdentity>();
        fifthList = new List<string>();
        sixthList = new List<string>();
        sizedEntries = new List<(string, long?)>();
    }

    /// <summary>
    /// The operating systems found on the disk: name, machine type and version.
    /// </summary>
    public (string, IMAGE_FILE_MACHINE, Version)[] acib => machineEntries;

    public string achs => text;
}
