using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>
/// A disk whose image another process or host serves: this process holds no provider, only what
/// the driver needs to create the disk and reach that server.
/// </summary>
public class DevioNoneService : DevioServiceBase
{
    public DevioNoneService(string imagePath, long diskSize, VirtualDiskAccess diskAccess)
        : base(imagePath, diskSize, diskAccess, null)
    {
    }
}
