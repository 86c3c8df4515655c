using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ralverio.ImageMounter.IO.Streams;

public sealed partial class PermissionEntry : IEquatable<PermissionEntry>
{
    public delegate SessionRecord CompletionCallback(CompletionPosition position, CancellationToken cancellationToken);

    private readonly string version;

    private readonly string name;

    private readonly string rawName;

    private readonly string path;

    private readonly string owner;

    private SessionRecord? session;

    private readonly string source;

    private readonly string mode;

    private readonly AccessRights? allowedRights;

    private readonly AccessRights? deniedRights;

    private readonly AccessRights? auditedRights;

    private readonly AccessRights? inheritedRights;

    private readonly ByteDigest? firstDigest;

    private readonly ByteDigest? secondDigest;

    private readonly bool isDefault;

    private CompletionCallback completionCallback;

    public PermissionEntry(string name, string path, string source, string mode)
    {
        this.name = name;
        this.path = path;
        version = ResourceStrings.GetString(114892820);
        this.source = source;
        this.mode = mode;
        isDefault = true;
    }

    public PermissionEntry(string source, string path, string mode)
    {
        name = ResourceStrings.GetString(114899216);
        this.path = path;
        version = ResourceStrings.GetString(114892820);
        this.source = source;
        this.mode = mode;
        isDefault = true;
    }

    public PermissionEntry(string name, string path, string owner, string version, in AccessRights allowedRights, in AccessRights auditedRights, in AccessRights inheritedRights)
    {
        this.name = name;
        this.path = path;
        this.owner = owner;
        this.version = version;
        this.allowedRights = allowedRights;
        this.auditedRights = auditedRights;
        this.inheritedRights = inheritedRights;
    }

    public PermissionEntry(string name, string path, string owner, CompletionCallback callback, SessionRecord session, in AccessRights? allowedRights, in AccessRights? auditedRights, in AccessRights? inheritedRights)
    {
        this.name = name;
        this.path = path;
        this.owner = owner;
        SetCallback(callback);
        SetSession(session);
        this.allowedRights = allowedRights;
        this.auditedRights = auditedRights;
        this.inheritedRights = inheritedRights;
    }

    public PermissionEntry(string name, string path, string owner, CompletionCallback callback, in SessionRecord session)
    {
        this.name = name;
        this.path = path;
        this.owner = owner;
        SetCallback(callback);
        SetSession(session);
    }

    public PermissionEntry(ReadOnlySpan<byte> buffer, string localName, IReadOnlyCollection<SecurityDescriptorInfo> descriptors)
    {
        var state = new FilterState();
        state.entry = this;
        if (buffer.Length <= System.Runtime.CompilerServices.Unsafe.SizeOf<EntryHeader>())
        {
            return;
        }
        var header = System.Runtime.InteropServices.MemoryMarshal.Read<EntryHeader>(buffer);
        if ((header.GetFlags() & EntryFlags.HasAllowedRights) == EntryFlags.HasAllowedRights)
        {
            allowedRights = header.GetAllowedRights();
        }
        if ((header.GetFlags() & EntryFlags.HasDeniedRights) == EntryFlags.HasDeniedRights)
        {
            deniedRights = header.GetDeniedRights();
        }
        if ((header.GetFlags() & EntryFlags.HasFirstDigest) == EntryFlags.HasFirstDigest)
        {
            firstDigest = header.GetFirstDigest();
        }
        if ((header.GetFlags() & EntryFlags.HasSecondDigest) == EntryFlags.HasSecondDigest)
        {
            secondDigest = header.GetSecondDigest();
        }
        if (header.GetNameLength() > 0 && header.GetNameOffset() > 0 && header.GetNameOffset() + header.GetNameLength() < buffer.Length)
        {
            rawName = System.Text.Encoding.Unicode.GetString(buffer.Slice(header.GetNameOffset(), (int)header.GetNameLength()));
            if (GetRawName().Equals(localName, StringComparison.OrdinalIgnoreCase))
            {
                name = ResourceStrings.GetString(114899216);
            }
            else
            {
                name = GetRawName();
            }
        }
        if (header.GetPathLength() > 0 && header.GetPathOffset() > 0 && header.GetPathOffset() + header.GetPathLength() < buffer.Length)
        {
            path = System.Text.Encoding.Unicode.GetString(buffer.Slice(header.GetPathOffset(), (int)header.GetPathLength()));
        }
        version = ResourceStrings.GetString(114892820);
        if (descriptors != null && GetName() == ResourceStrings.GetString(114899216) && GetPath() != null)
        {
            AccessRights? rights = GetAllowedRights();
            if (rights.HasValue)
            {
                state.mask = rights.GetValueOrDefault();
                SecurityDescriptorInfo match = descriptors.FirstOrDefault(state.Matches);
                if (match != null)
                {
                    owner = match.AccountName;
                }
            }
        }
    }

    public override string ToString()
    {
        string text = GetDisplayPrefix();
        string currentVersion = GetVersion();
        if (currentVersion != null && currentVersion != ResourceStrings.GetString(114892820))
        {
            text = text + ResourceStrings.GetString(114902422) + GetVersion() + ResourceStrings.GetString(114902521);
        }
        else if (GetSession().HasValue)
        {
            if (GetSessionDescription() != null)
            {
                text = text + ResourceStrings.GetString(114902514) + GetSessionDescription() + ResourceStrings.GetString(114899351);
            }
            else
            {
                SessionRecord record = GetSession().Value;
                string kind = record.GetKind() == 0 ? ResourceStrings.GetString(114902489) : ResourceStrings.GetString(114902479);
                record = GetSession().Value;
                string state = record.IsActive() ? ResourceStrings.GetString(114902075) : ResourceStrings.GetString(114902056);
                text = $"{text}{ResourceStrings.GetString(114913672)}{kind}{ResourceStrings.GetString(114889956)}{state}{ResourceStrings.GetString(114899351)}";
            }
        }
        else
        {
            text += ResourceStrings.GetString(114902029);
        }
        return text;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as PermissionEntry);
    }

    public bool Equals(PermissionEntry? other)
    {
        if (this == other)
        {
            return true;
        }
        return other != null
            && GetName() == other.GetName()
            && GetPath() == other.GetPath()
            && GetVersion() == other.GetVersion()
            && GetOwner() == other.GetOwner()
            && GetAllowedRights() == other.GetAllowedRights()
            && GetDeniedRights() == other.GetDeniedRights()
            && GetAuditedRights() == other.GetAuditedRights()
            && GetInheritedRights() == other.GetInheritedRights()
            && GetFirstDigest() == other.GetFirstDigest()
            && GetSecondDigest() == other.GetSecondDigest();
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(GetName(), GetPath(), GetVersion(), GetOwner(), GetAllowedRights(), GetAuditedRights(), GetFirstDigest(), GetSecondDigest());
    }

    private sealed partial class FilterState
    {
        public PermissionEntry entry;
        public AccessRights mask;
    }

    private sealed class IdentityState
    {
        public PermissionEntry owner;
        public IEnumerable<DiscUtils.Core.WindowsSecurity.SecurityIdentifier> identities;
    }
}
