/// <summary>
/// A virtual machine run for a mounted disk: the options it was prepared with and the choices made
/// for its start. A disk keeps its running machines by machine id (VirtualDiskHost.aglv).
/// </summary>
public sealed class Session2
{
    private readonly bool exposeVirtualization;
    private readonly bool connectSerialPort;
    private readonly bool componentsEnabled;
    private readonly int? componentSetting;

    public Session2(ConfigurationBuilder abjy, Session2Options options, bool exposeVirtualization, bool connectSerialPort, bool componentsEnabled, int? componentSetting)
    {
        this.abjy = abjy;
        Options = options;
        this.exposeVirtualization = exposeVirtualization;
        this.connectSerialPort = connectSerialPort;
        this.componentsEnabled = componentsEnabled;
        this.componentSetting = componentSetting;
    }

    /// <summary>
    /// What the machine was prepared from (disk, volumes, operating systems found).
    /// </summary>
    public ConfigurationBuilder abjy { get; }

    public Session2Options Options { get; }

    /// <summary>
    /// An external tool is started for the machine when its path is set.
    /// </summary>
    public bool HasExternalTool() => !string.IsNullOrWhiteSpace(Options?.ToolPath);

    public bool czi() => exposeVirtualization;

    public bool czg() => connectSerialPort;

    public bool ahip() => componentsEnabled;

    public int? ahiq() => componentSetting;
}

public sealed record Session2Options(string ToolPath);
