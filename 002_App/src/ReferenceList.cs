using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

internal sealed class ReferenceList<T0> where T0 : class
{
    List<T0> delegateGetAttribute;

    public ReferenceList()
    {
        this.delegateGetAttribute = new List<T0>();
    }

    public T0 this[int index]
    {
        get
        {
            return index > 0 && index <= delegateGetAttribute.Count ? (T0)delegateGetAttribute[index - 1] : default(T0);
        }
    }

    public int Add(T0 dll)
    {
        delegateGetAttribute.Add(dll);
        return delegateGetAttribute.Count;
    }

    public void ClearItem(int index)
    {
        if (index > 0 && index <= delegateGetAttribute.Count)
        {
            delegateGetAttribute[index - 1] = default(T0);
        }
    }
}
