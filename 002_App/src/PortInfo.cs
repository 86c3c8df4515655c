/// <summary>
/// Pairs a PortAddress with a 16-bit port number.
/// </summary>
internal readonly struct PortInfo
{
    private readonly PortAddress Address;
    private readonly ushort Port;
}
