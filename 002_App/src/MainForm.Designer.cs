using System;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;

public sealed record SessionDescriptor
{
    private readonly SessionKind kind;
    private readonly byte[] data;
    private readonly ReadOnlyMemory<byte> payload;
    private readonly CompositeKey2 key;
    private readonly BuildVersion version;
    private ReadOnlyMemory<byte> cachedValue;
    private bool isCached;

    public SessionDescriptor(SessionKind kind, byte[] data, ReadOnlyMemory<byte> payload, CompositeKey2 key, BuildVersion version)
    {
        this.kind = kind;
        this.data = data;
        this.payload = payload;
        this.key = key;
        this.version = version;
    }
}

[Serializable]
internal sealed class CodedException : BaseException
{
    private static ResourceManager resourceManager;
    private int errorCode;
    private int errorDetail;

    internal CodedException(int errorCode, int errorDetail, string message, Exception innerException)
        : base(message, innerException)
    {
        this.errorCode = errorCode;
        this.errorDetail = errorDetail;
    }

    protected CodedException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(114869743));
        }

        errorCode = info.GetInt32(ResourceStrings.GetString(114869754));
        errorDetail = info.GetInt32(ResourceStrings.GetString(114869705));
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(114869290));
        }

        info.AddValue(ResourceStrings.GetString(114869754), errorCode);
        info.AddValue(ResourceStrings.GetString(114869705), errorDetail);
        base.GetObjectData(info, context);
    }
}
