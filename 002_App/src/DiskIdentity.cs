using System;

public sealed partial class DiskIdentity
{
    private Guid id;
    private readonly string? originalName;
    private string? name;

    public DiskIdentity(Guid id, string name)
    {
        this.id = id;
        originalName = name;
        this.name = name;
    }

    public override string ToString()
    {
        string? text = GetName() ?? GetDescription();
        if (text != null)
        {
            return text;
        }

        return GetIdentifier().ToString();
    }

    public string? Name
    {
        get => name;
        set => name = value;
    }

    public string? GetName() => name;

    public string? GetDescription() => originalName;

    public Guid GetIdentifier() => id;
}
