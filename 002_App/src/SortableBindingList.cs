using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

internal sealed class SortableBindingList<T> : BindingList<T>, ITypedList, IListSource
    where T : class
{
    protected static readonly PropertyDescriptor[] typeProperties = ReflectedPropertyDescriptor.GetPropertyDescriptors(typeof(T), m => m).ToArray();

    private readonly PropertyDescriptorCollection itemProperties = new(typeProperties.Clone() as PropertyDescriptor[]);

    public SortableBindingList()
    {
    }

    public SortableBindingList(List<T> enumerable) : base(enumerable)
    {
    }

    protected List<T> GetItemList() => (List<T>)Items;

    public void AddRange2(IEnumerable<T> items)
    {
        GetItemList().AddRange(items);
        ResetBindings();
    }

    public void ForEachItem(Action<T> action)
    {
        GetItemList().ForEach(action);
    }

    public int IndexOfMatch(Predicate<T> action)
    {
        return GetItemList().FindIndex(action);
    }

    public int IndexOfMatchFrom(int startIndex, Predicate<T> action)
    {
        return GetItemList().FindIndex(startIndex, action);
    }

    public int IndexOfMatchRange(int startIndex, int count, Predicate<T> action)
    {
        return GetItemList().FindIndex(startIndex, count, action);
    }

    public List<TOutput> ConvertItems<TOutput>(Converter<T, TOutput> action)
    {
        return GetItemList().ConvertAll(action);
    }

    public void SortBy(PropertyDescriptor prop, ListSortDirection direction)
    {
        ApplySortCore(prop, direction);
    }

    public void ClearSort()
    {
        RemoveSortCore();
    }

    private bool isSorted;

    public bool GetSortedState() => isSorted;

    private void SetSortedState(bool value)
    {
        isSorted = value;
    }

    private PropertyDescriptor sortProperty;

    public PropertyDescriptor SortProperty { get => sortProperty; private set => sortProperty = value; }

    private ListSortDirection sortDirection;

    public ListSortDirection GetSortDirection() => sortDirection;

    private void SetSortDirection(ListSortDirection value)
    {
        sortDirection = value;
    }
    protected override object? AddNewCore()
    {
        var result = base.AddNewCore();

        ResortIfSorted();

        return result;
    }

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);

        ResortIfSorted();
    }

    /// <summary>
    ///     Re-apply existing sort.
    /// </summary>
    public void ResortIfSorted()
    {
        if (!GetSortedState())
            return;

        GetItemList().Sort(CompareItems);
    }

    protected override bool SupportsSortingCore
    {
        get { return true; }
    }

    protected override bool IsSortedCore
    {
        get { return GetSortedState(); }
    }

    protected override ListSortDirection SortDirectionCore
    {
        get { return GetSortDirection(); }
    }

    protected override PropertyDescriptor SortPropertyCore
    {
        get { return SortProperty; }
    }

    protected override void RemoveSortCore()
    {
        SetSortDirection(ListSortDirection.Ascending);
        SortProperty = null!;
        SetSortedState(false);
    }

    protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
    {
        SortProperty = prop;
        SetSortDirection(direction);
        GetItemList().Sort(CompareItems);
        SetSortedState(true);

        ResetBindings();

        OnSorted(EventArgs.Empty);
    }
    private int CompareItems(T a, T b)
    {
        var result = CompareValues(a, b);
        if (GetSortDirection() == ListSortDirection.Descending)
            result = -result;
        return result;
    }
    protected int CompareValues(T a, T b)
    {
        var valueP = a == null ? null : SortProperty?.GetValue(a);
        var valueQ = b == null ? null : SortProperty?.GetValue(b);
        if (valueP == valueQ)
            return 0;
        if (valueP == null)
            return -1;
        if (valueQ == null)
            return 1;
        if (valueP is IComparable comparable)
            return comparable.CompareTo(valueQ);
        if (valueP.Equals(valueQ))
            return 0;
        return string.Compare(valueP.ToString(), valueQ.ToString(), StringComparison.CurrentCultureIgnoreCase);
    }

    public event EventHandler Sorted
    {
        add
        {
            var prev = sortedHandler;
            while (true)
            {
                var curr = prev;
                var newer = (EventHandler)Delegate.Combine(curr, value);
                prev = Interlocked.CompareExchange(ref sortedHandler!, newer, curr);
                if (prev == curr)
                    break;
            }
        }
        remove
        {
            var prev = sortedHandler;
            while (true)
            {
                var curr = prev;
                var newer = (EventHandler)Delegate.Remove(curr, value);
                prev = Interlocked.CompareExchange(ref sortedHandler!, newer, curr);
                if (prev == curr)
                    break;
            }
        }
    }

    private EventHandler? sortedHandler = null;

    protected void OnSorted(EventArgs e)
    {
        if (sortedHandler is null)
            return;

        sortedHandler(this, e);
    }
    public bool ContainsListCollection => false;

    protected PropertyDescriptorCollection ItemPropertyCollection() => itemProperties;

    public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[]? listAccessors) => ItemPropertyCollection();

    IList IListSource.GetList() => this;

    public string GetListName(PropertyDescriptor[]? listAccessors) => typeof(T).Name;
}
