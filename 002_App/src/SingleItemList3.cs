using System;
using System.Collections;
using System.Collections.Generic;

// A read-only list wrapping a single value.
internal sealed class SingleItemList3<T0> : IEnumerable, ICollection, IList, IEnumerable<T0>, IReadOnlyCollection<T0>, IReadOnlyList<T0>, ICollection<T0>, IList<T0>
{
    private readonly T0 value;
    public SingleItemList3(T0 item)
    {
        this.value = item;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new SingleItemEnumerator(this.value);
    }

    int ICollection.Count
    {
        get
        {
            return 1;
        }
    }

    bool ICollection.IsSynchronized
    {
        get
        {
            return false;
        }
    }

    object ICollection.SyncRoot
    {
        get
        {
            return this;
        }
    }

    void ICollection.CopyTo(Array array, int index)
    {
        array.SetValue(this.value, index);
    }

    object? IList.this[int index]
    {
        get
        {
            if (index != 0)
            {
                throw new IndexOutOfRangeException();
            }

            return this.value;
        }

        set
        {
            throw new NotSupportedException();
        }
    }

    bool IList.IsFixedSize
    {
        get
        {
            return true;
        }
    }

    bool IList.IsReadOnly
    {
        get
        {
            return true;
        }
    }

    int IList.Add(object? item)
    {
        throw new NotSupportedException();
    }

    void IList.Clear()
    {
        throw new NotSupportedException();
    }

    bool IList.Contains(object? item)
    {
        return EqualityComparer<T0>.Default.Equals(this.value, (T0?)item);
    }

    int IList.IndexOf(object? item)
    {
        if (EqualityComparer<T0>.Default.Equals(this.value, (T0?)item))
        {
            return 0;
        }

        return -1;
    }

    void IList.Insert(int index, object? item)
    {
        throw new NotSupportedException();
    }

    void IList.Remove(object? item)
    {
        throw new NotSupportedException();
    }

    void IList.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }

    IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
    {
        return new SingleItemEnumerator(this.value);
    }

    int IReadOnlyCollection<T0>.Count
    {
        get
        {
            return 1;
        }
    }

    T0 IReadOnlyList<T0>.this[int index]
    {
        get
        {
            if (index != 0)
            {
                throw new IndexOutOfRangeException();
            }

            return this.value;
        }
    }

    int ICollection<T0>.Count
    {
        get
        {
            return 1;
        }
    }

    bool ICollection<T0>.IsReadOnly
    {
        get
        {
            return true;
        }
    }

    void ICollection<T0>.Add(T0 item)
    {
        throw new NotSupportedException();
    }

    void ICollection<T0>.Clear()
    {
        throw new NotSupportedException();
    }

    bool ICollection<T0>.Contains(T0 item)
    {
        return EqualityComparer<T0>.Default.Equals(this.value, item);
    }

    void ICollection<T0>.CopyTo(T0[] array, int arrayIndex)
    {
        array[arrayIndex] = this.value;
    }

    bool ICollection<T0>.Remove(T0 item)
    {
        throw new NotSupportedException();
    }

    T0 IList<T0>.this[int index]
    {
        get
        {
            if (index != 0)
            {
                throw new IndexOutOfRangeException();
            }

            return this.value;
        }

        set
        {
            throw new NotSupportedException();
        }
    }

    int IList<T0>.IndexOf(T0 item)
    {
        if (EqualityComparer<T0>.Default.Equals(this.value, item))
        {
            return 0;
        }

        return -1;
    }

    void IList<T0>.Insert(int index, T0 item)
    {
        throw new NotSupportedException();
    }

    void IList<T0>.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }

    // The nested enumerator class
    private sealed class SingleItemEnumerator : IDisposable, IEnumerator, IEnumerator<T0>
    {
        private readonly T0 value;
        private bool consumed;
        public SingleItemEnumerator(T0 item)
        {
            this.value = item;
        }

        object? IEnumerator.Current
        {
            get
            {
                return this.value;
            }
        }

        T0 IEnumerator<T0>.Current
        {
            get
            {
                return this.value;
            }
        }

        bool IEnumerator.MoveNext()
        {
            if (!this.consumed)
            {
                this.consumed = true;
                return true;
            }

            return false;
        }

        void IEnumerator.Reset()
        {
            this.consumed = false;
        }

        void IDisposable.Dispose()
        {
        }
    }
}
