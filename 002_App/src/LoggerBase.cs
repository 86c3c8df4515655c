using System;

internal sealed class LoggerBase : BaseHandler
{
    private readonly Action<string, object[]> onACQUIRE_VSS_RELEASE_LOCK;

    private readonly Action<string, object[]> onACQUIRE_VSS_SNAPSHOT_NoWriters;

    private readonly Action<string, object[]> onSNAPSHOT_DELETION;

    private readonly Action<string, object[]> onVSS_REQUESTOR_FREEZE_BEGIN;

    private readonly Action<string, object[]> onVSS_REQUESTOR_FREEZE_END;

    public LoggerBase(Action<string, object[]> onACQUIRE_VSS_RELEASE_LOCK, Action<string, object[]> onACQUIRE_VSS_SNAPSHOT_NoWriters, Action<string, object[]> onSNAPSHOT_DELETION, Action<string, object[]> onVSS_REQUESTOR_FREEZE_BEGIN, Action<string, object[]> onVSS_REQUESTOR_FREEZE_END)
    {
        this.onACQUIRE_VSS_RELEASE_LOCK = onACQUIRE_VSS_RELEASE_LOCK;
        this.onACQUIRE_VSS_SNAPSHOT_NoWriters = onACQUIRE_VSS_SNAPSHOT_NoWriters;
        this.onSNAPSHOT_DELETION = onSNAPSHOT_DELETION;
        this.onVSS_REQUESTOR_FREEZE_BEGIN = onVSS_REQUESTOR_FREEZE_BEGIN;
        this.onVSS_REQUESTOR_FREEZE_END = onVSS_REQUESTOR_FREEZE_END;
    }
}
