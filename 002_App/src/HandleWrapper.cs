using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal sealed class HandleWrapper
{
    private readonly ConnectionOptions options;
    private readonly BaseHandler handler;
    private uint hash;

    public HandleWrapper(BaseHandler handler, ConnectionOptions options)
    {
        this.options = options;
        this.handler = handler;
        hash = (uint)options.GetHashCode();
    }

    private unsafe delegate long HandleCallback(ref HandleData data, VolumeStatus* status);

    private unsafe delegate long ObjectCallback(ref ObjectData data, VolumeStatus* status);
}
