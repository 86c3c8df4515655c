using DiscUtils.Core.WindowsSecurity;
using System;

public sealed partial class SecurityDescriptorInfo
{
    private readonly string setting;
    private readonly string options;
    private readonly SecurityIdentifier account;
    private readonly SecurityIdentifier localAccount;
    private readonly uint? persistence;
    private readonly uint? userConfigurableSheduling;
    private readonly AccessRights? thread;
    private AccessRights? processlist;
    private AccessRights? process;
    private AccessRights? os;
    private readonly string raw;
    private readonly DateTime? whenChanged;
    private readonly AccessControlList whoAmIResponse;

    public SecurityDescriptorInfo(string setting, string options, SecurityIdentifier account, uint? persistence, uint? userConfigurableSheduling, AccessRights? thread, AccessRights? processlist, AccessRights? process, AccessRights? os, string raw, DateTime? whenChanged, AccessControlList whoAmIResponse)
    {
        this.setting = setting;
        this.options = options;
        this.account = account;
        this.persistence = persistence;
        this.userConfigurableSheduling = userConfigurableSheduling;
        if (GetLocalUser().HasValue)
        {
            if (account != null)
            {
                this.localAccount = account.CreateSubSid(GetLocalUser().Value);
            }
            else
            {
                this.localAccount = account;
            }
        }
        else
        {
            this.localAccount = account;
        }
        this.thread = thread;
        SetProcessListMinumumLevel(processlist);
        SetProcessMinumumLevel(process);
        SetOSMinumumLevel(os);
        this.raw = raw;
        this.whenChanged = whenChanged;
        this.whoAmIResponse = whoAmIResponse;
    }

    public override string ToString()
    {
        return Setting ?? (GetCaption() ?? ResourceStrings.tds(114899216)) + " " + GetRaw();
    }
}
