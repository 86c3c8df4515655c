/// <summary>
/// A virtual machine run for a mounted disk: the options it was prepared with and the choices made
/// for its start. A disk keeps its running machines by machine id (VirtualDiskHost.Sessions).
/// </summary>
public sealed class Session2
{
    private readonly bool exposeVirtualization;
    private readonly bool connectSerialPort;
    private readonly bool componentsEnabled;
    private readonly int? componentSetting;

    public Session2(ConfigurationBuilder configuration, Session2Options options, bool exposeVirtualization, bool connectSerialPort, bool componentsEnabled, int? componentSetting)
    {
        Configuration = configuration;
        Options = options;
        this.exposeVirtualization = exposeVirtualization;
        this.connectSerialPort = connectSerialPort;
        this.componentsEnabled = componentsEnabled;
        this.componentSetting = componentSetting;
    }

    /// <summary>
    /// What the machine was prepared from (disk, volumes, operating systems found).
    /// </summary>
    public ConfigurationBuilder Configuration { get; }

    public Session2Options Options { get; }

    /// <summary>
    /// An external tool is started for the machine when its path is set.
    /// </summary>
    public bool HasExternalTool() => !string.IsNullOrWhiteSpace(Options?.ToolPath);

    public bool ExposesVirtualization() => exposeVirtualization;

    public bool ConnectsSerialPort() => connectSerialPort;

    public bool AreComponentsEnabled() => componentsEnabled;

    public int? GetComponentSetting() => componentSetting;
}

public sealed record Session2Options(string ToolPath);
