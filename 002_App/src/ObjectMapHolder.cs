using System.Collections.Generic;

internal sealed class ObjectMapHolder
{
    private readonly Dictionary<int, object> map = new Dictionary<int, object>();

    public ObjectMapHolder()
    {
    }
}
