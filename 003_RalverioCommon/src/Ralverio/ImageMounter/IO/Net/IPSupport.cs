using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Ralverio.ImageMounter.IO.Net;

/// <summary>
/// Addresses for reaching the hosts on the links of this machine over IPv6.
/// </summary>
public static class IPSupport
{
    /// <summary>
    /// IPv6 link-local addresses of the network interfaces that are up, one per link; each carries
    /// the scope id of its interface.
    /// </summary>
    public static IEnumerable<IPAddress> EnumerateLocalIPv6Addresses() =>
        NetworkInterface.GetAllNetworkInterfaces()
            .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.SupportsMulticast)
            .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
            .Select(unicast => unicast.Address)
            .Where(address => address.AddressFamily == AddressFamily.InterNetworkV6 && address.IsIPv6LinkLocal)
            .DistinctBy(address => address.ScopeId);

    /// <summary>
    /// The all-nodes multicast group ff02::1 on the link of the given scope id.
    /// </summary>
    public static IPAddress GetIPv6AllNodesLinkLocalMulticastAddress(long scopeId) =>
        new(IPAddress.Parse("ff02::1").GetAddressBytes(), scopeId);
}
