using System.IO;
using Ralverio.ImageMounter.Devio.Server.GenericProviders;
using static Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory;

namespace Ralverio.ImageMounter.Devio.Server.Services;

/// <summary>
/// A writable disk held in this process's memory; its contents go when the service stops.
/// </summary>
public class RAMDiskService : DevioServiceBase
{
    public RAMDiskService(int diskSize)
        : base(null, diskSize, VirtualDiskAccess.ReadWriteOriginal, new DevioProviderFromStream(new MemoryStream(new byte[diskSize]), true))
    {
    }
}
