using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>
/// A disk whose image a provider in this process serves; the service owns the provider.
/// </summary>
public class DevioProviderService : DevioServiceBase
{
    public DevioProviderService(string imagePath, IDevioProvider provider, VirtualDiskAccess diskAccess)
        : base(imagePath, provider.Length, diskAccess, provider)
    {
    }
}
