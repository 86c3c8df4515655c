using System;
using System.Collections.Generic;

internal sealed class Pair2<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T0 item0;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T1 item1;

    [System.Diagnostics.DebuggerHidden]
    public Pair2(T0 item0, T1 item1)
    {
        this.item0 = item0;
        this.item1 = item1;
    }

    public T0 GetFirst()
    {
        return item0;
    }
    public T1 GetSecond()
    {
        return item1;
    }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        var other = obj as Pair2<T0, T1>;
        return ((object)this == other)
            || ((other != null)
            && EqualityComparer<T0>.Default.Equals(item0, other.item0)
            && EqualityComparer<T1>.Default.Equals(item1, other.item1));
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        var hashCode = (-285935945);
        hashCode = ((hashCode) + EqualityComparer<T0>.Default.GetHashCode(item0)) * (-1521134295);
        return hashCode + EqualityComparer<T1>.Default.GetHashCode(item1);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        var item0 = default(T0);
        var item1 = default(T1);
        return string.Format(null, "{{ {0}, {1} }}",
            (item0 = this.item0) != null ? item0.ToString() : null,
            (item1 = this.item1) != null ? item1.ToString() : null);
    }
}
