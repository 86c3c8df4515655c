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

    public MountedDiskStateView Disk => view;

    /// <summary>
    /// The disk's volumes, as \\?\Volume{...}\ names.
    /// </summary>
    public List<string> Volumes => firstList;

    public List<string> MountPoints => secondList;

    /// <summary>
    /// The mount points that are drive letters (X:\).
    /// </summary>
    public List<string> DriveLetters => thirdList;

    public bool NestedVirtualization
    {
        get => firstOption;
        set => firstOption = value;
    }

    /// <summary>
    /// A virtual machine already holds the disk.
    /// </summary>
    public bool VirtualMachineExists
    {
        get => secondOption;
        set => secondOption = value;
    }

    public bool HasWritableVolumes
    {
        get => thirdOption;
        set => thirdOption = value;
    }

    public bool UseDifferencingDisk
    {
        get => fourthOption;
        set => fourthOption = value;
    }

    /// <summary>
    /// The files that an operating system on the disk starts from.
    /// </summary>
    public List<string> BootFiles => fourthList;

    /// <summary>
    /// The id of a shadow copy that the disk's volumes already have, or null.
    /// </summary>
    public string ExistingSnapshot
    {
        get => text;
        set => text = value;
    }

    /// <summary>
    /// The virtual switches to offer, the first a placeholder with an empty id.
    /// </summary>
    public List<DiskIdentity> Switches => diskIdentities;

    public string DevicePrefix
    {
        get => name;
        set => name = value;
    }

    public VirtualDiskHost Service
    {
        get => host;
        set => host = value;
    }

    /// <summary>
    /// The unlocked volumes that BitLocker does not protect.
    /// </summary>
    public List<string> GetUnmanagedPaths() => fifthList;

    public int DeviceNumber
    {
        get => count;
        set => count = value;
    }

    /// <summary>
    /// The unlocked volumes that BitLocker protects.
    /// </summary>
    public List<string> GetManagedPaths() => sixthList;

    /// <summary>
    /// Kernel path, machine type and version of each Windows installation found on the disk.
    /// </summary>
    public (string, IMAGE_FILE_MACHINE, Version)[] OperatingSystems
    {
        get => machineEntries;
        set => machineEntries = value;
    }

    /// <summary>
    /// The name (id) of the switch that a new machine is connected to by default.
    /// </summary>
    public string DefaultSwitch { get; set; }
}
