using System;
using System.Collections.Generic;

namespace Ralverio.ImageMounter.Collections
{
    /// <summary>
    /// A list that disposes its items, in list order, when it is disposed, and then empties.
    /// </summary>
    public class DisposableList<T> : List<T>, IDisposable where T : IDisposable
    {
        public DisposableList()
        {
        }

        public DisposableList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in this)
                {
                    item?.Dispose();
                }

                Clear();
            }
        }
    }

    public class DisposableList : DisposableList<IDisposable>
    {
    }

    /// <summary>
    /// A dictionary that disposes its values when it is disposed, and then empties.
    /// </summary>
    public class DisposableDictionary<TKey, TValue>(IEqualityComparer<TKey> comparer) : Dictionary<TKey, TValue>(comparer), IDisposable where TValue : IDisposable
    {
        public void Dispose()
        {
            foreach (var value in Values)
            {
                value?.Dispose();
            }

            Clear();
            GC.SuppressFinalize(this);
        }
    }
}
