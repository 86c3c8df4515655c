using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

internal sealed class Pair3<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T0 m_value0;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T1 m_value1;

    [System.Diagnostics.DebuggerHidden()]
    public Pair3(T0 value0, T1 value1)
    {
        m_value0 = value0;
        m_value1 = value1;
    }

    public T0 GetFirst()
    {
        return m_value0;
    }

    public T1 GetSecond()
    {
        return m_value1;
    }

    [System.Diagnostics.DebuggerHidden()]
    public override bool Equals(object obj)
    {
        Pair3<T0, T1> other = obj as Pair3<T0, T1>;
        if (((object)this == (object)other))
        {
            return true;
        }
        if ((other != null) && System.Collections.Generic.EqualityComparer<T0>.Default.Equals(m_value0, other.m_value0))
        {
            return System.Collections.Generic.EqualityComparer<T1>.Default.Equals(m_value1, other.m_value1);
        }
        return false;
    }

    [System.Diagnostics.DebuggerHidden()]
    public override int GetHashCode()
    {
        int hash = (-1094142538 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(m_value0)) * -1521134295;
        return hash + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(m_value1);
    }

    [System.Diagnostics.DebuggerHidden()]
    public override string ToString()
    {
        T0 value0 = m_value0;
        T1 value1 = m_value1;
        object[] args = new object[2];
        args[0] = ((object)value0 != null) ? value0.ToString() : null;
        args[1] = ((object)value1 != null) ? value1.ToString() : null;
        return System.String.Format((System.IFormatProvider)null, ResourceStrings.tds(114899713), args);
    }
}

internal sealed class SingleItemList<T> : System.Collections.IEnumerable, System.Collections.ICollection, System.Collections.IList, System.Collections.Generic.IEnumerable<T>, System.Collections.Generic.IReadOnlyCollection<T>, System.Collections.Generic.IReadOnlyList<T>, System.Collections.Generic.ICollection<T>, System.Collections.Generic.IList<T>
{
    private readonly T m_item;

    public SingleItemList(T item)
    {
        m_item = item;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new SingleItemEnumerator(this.m_item);
    }

    int System.Collections.ICollection.Count
    {
        get
        {
            return 1;
        }
    }

    bool System.Collections.ICollection.IsSynchronized
    {
        get
        {
            return false;
        }
    }

    object System.Collections.ICollection.SyncRoot
    {
        get
        {
            return this;
        }
    }

    void System.Collections.ICollection.CopyTo(System.Array array, int index)
    {
        array.SetValue(this.m_item, index);
    }

    object System.Collections.IList.this[int index]
    {
        get
        {
            if (index == 0)
            {
                return this.m_item;
            }
            throw new System.IndexOutOfRangeException();
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }

    bool System.Collections.IList.IsFixedSize
    {
        get
        {
            return true;
        }
    }

    bool System.Collections.IList.IsReadOnly
    {
        get
        {
            return true;
        }
    }

    int System.Collections.IList.Add(object value)
    {
        throw new System.NotSupportedException();
    }

    void System.Collections.IList.Clear()
    {
        throw new System.NotSupportedException();
    }

    bool System.Collections.IList.Contains(object value)
    {
        return System.Collections.Generic.EqualityComparer<T>.Default.Equals(this.m_item, (T)value);
    }

    int System.Collections.IList.IndexOf(object value)
    {
        if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(this.m_item, (T)value))
        {
            return 0;
        }
        return -1;
    }

    void System.Collections.IList.Insert(int index, object value)
    {
        throw new System.NotSupportedException();
    }

    void System.Collections.IList.Remove(object value)
    {
        throw new System.NotSupportedException();
    }

    void System.Collections.IList.RemoveAt(int index)
    {
        throw new System.NotSupportedException();
    }

    System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
    {
        return new SingleItemEnumerator(this.m_item);
    }

    int System.Collections.Generic.IReadOnlyCollection<T>.Count
    {
        get
        {
            return 1;
        }
    }

    T System.Collections.Generic.IReadOnlyList<T>.this[int index]
    {
        get
        {
            if (index == 0)
            {
                return this.m_item;
            }
            throw new System.IndexOutOfRangeException();
        }
    }

    int System.Collections.Generic.ICollection<T>.Count
    {
        get
        {
            return 1;
        }
    }

    bool System.Collections.Generic.ICollection<T>.IsReadOnly
    {
        get
        {
            return true;
        }
    }

    void System.Collections.Generic.ICollection<T>.Add(T item)
    {
        throw new System.NotSupportedException();
    }

    void System.Collections.Generic.ICollection<T>.Clear()
    {
        throw new System.NotSupportedException();
    }

    bool System.Collections.Generic.ICollection<T>.Contains(T item)
    {
        return System.Collections.Generic.EqualityComparer<T>.Default.Equals(this.m_item, item);
    }

    void System.Collections.Generic.ICollection<T>.CopyTo(T[] array, int index)
    {
        array[index] = this.m_item;
    }

    bool System.Collections.Generic.ICollection<T>.Remove(T item)
    {
        throw new System.NotSupportedException();
    }

    T System.Collections.Generic.IList<T>.this[int index]
    {
        get
        {
            if (index == 0)
            {
                return this.m_item;
            }
            throw new System.IndexOutOfRangeException();
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }

    int System.Collections.Generic.IList<T>.IndexOf(T item)
    {
        if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(this.m_item, item))
        {
            return 0;
        }
        return -1;
    }

    void System.Collections.Generic.IList<T>.Insert(int index, T item)
    {
        throw new System.NotSupportedException();
    }

    void System.Collections.Generic.IList<T>.RemoveAt(int index)
    {
        throw new System.NotSupportedException();
    }

    private sealed class SingleItemEnumerator : System.IDisposable, System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<T>
    {
        private readonly T item;

        private bool hasValueEnumerated;

        public SingleItemEnumerator(T item)
        {
            this.item = item;
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.item;
            }
        }

        T System.Collections.Generic.IEnumerator<T>.Current
        {
            get
            {
                return this.item;
            }
        }

        bool System.Collections.IEnumerator.MoveNext()
        {
            if (!this.hasValueEnumerated)
            {
                this.hasValueEnumerated = true;
                return true;
            }
            return false;
        }

        void System.Collections.IEnumerator.Reset()
        {
            this.hasValueEnumerated = false;
        }

        void System.IDisposable.Dispose()
        {
        }
    }
}
