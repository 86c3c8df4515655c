using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read-only list view over an array.
/// </summary>
/// <typeparam name="T">Element type.</typeparam>
internal sealed class ArrayWrapper<T> : IEnumerable, ICollection, IList, IEnumerable<T>, IReadOnlyCollection<T>, IReadOnlyList<T>, ICollection<T>, IList<T>
{
    /// <summary>
    /// The wrapped array.
    /// </summary>
    private readonly T[] array;

    public ArrayWrapper(T[] array)
    {
        this.array = array;
    }

    IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)array).GetEnumerator();

    int ICollection.Count => array.Length;

    bool ICollection.IsSynchronized => false;

    object ICollection.SyncRoot => this;

    void ICollection.CopyTo(Array destination, int index) => ((ICollection)array).CopyTo(destination, index);

    object? IList.this[int index]
    {
        get => array[index];
        set => throw new NotSupportedException();
    }

    bool IList.IsFixedSize => true;

    bool IList.IsReadOnly => true;

    int IList.Add(object? value) => throw new NotSupportedException();

    void IList.Clear() => throw new NotSupportedException();

    bool IList.Contains(object? value) => ((IList)array).Contains(value);

    int IList.IndexOf(object? value) => ((IList)array).IndexOf(value);

    void IList.Insert(int index, object? value) => throw new NotSupportedException();

    void IList.Remove(object? value) => throw new NotSupportedException();

    void IList.RemoveAt(int index) => throw new NotSupportedException();

    IEnumerator<T> IEnumerable<T>.GetEnumerator() => ((IEnumerable<T>)array).GetEnumerator();

    int IReadOnlyCollection<T>.Count => array.Length;

    T IReadOnlyList<T>.this[int index] => array[index];

    int ICollection<T>.Count => array.Length;

    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T item) => throw new NotSupportedException();

    void ICollection<T>.Clear() => throw new NotSupportedException();

    bool ICollection<T>.Contains(T item) => ((ICollection<T>)array).Contains(item);

    void ICollection<T>.CopyTo(T[] destination, int arrayIndex) => ((ICollection<T>)array).CopyTo(destination, arrayIndex);

    bool ICollection<T>.Remove(T item) => throw new NotSupportedException();

    T IList<T>.this[int index]
    {
        get => array[index];
        set => throw new NotSupportedException();
    }

    int IList<T>.IndexOf(T item) => ((IList<T>)array).IndexOf(item);

    void IList<T>.Insert(int index, T item) => throw new NotSupportedException();

    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
}
