/*
 * Extends BindingList<T> with a readable CurrentSortProperty and a SortChanged event.
 * SupportsSortingCore and IsSortedCore return false, so binding clients see no built-in sort.
 * SortDirectionCore and SortPropertyCore return private fields.
 */
using System;
using System.ComponentModel;

internal sealed partial class SortableBindingList<T> : BindingList<T>, ITypedList, IListSource where T : class
{
	public PropertyDescriptor CurrentSortProperty { get; private set; }

	protected override bool SupportsSortingCore
	{
		get
		{
			return false;
		}
	}

	protected override bool IsSortedCore
	{
		get
		{
			return false;
		}
	}

	protected override ListSortDirection SortDirectionCore
	{
		get
		{
			return this.sortDirection;
		}
	}

	protected override PropertyDescriptor SortPropertyCore
	{
		get
		{
			return this.sortProperty;
		}
	}

	public event EventHandler SortChanged
	{
		add
		{
			// Combine and Remove return new delegates, so the handler field is replaced and not
			// changed in place. Removing a handler that was never added leaves it as it was.
			this.sortChanged = (EventHandler)Delegate.Combine(this.sortChanged, value);
		}
		remove
		{
			this.sortChanged = (EventHandler)Delegate.Remove(this.sortChanged, value);
		}
	}

	/// <summary>
	/// Tells data binding that this source holds items, not a collection of lists.
	/// </summary>
	public bool ContainsListCollection
	{
		get
		{
			return false;
		}
	}

	private bool isSorted;

	private PropertyDescriptor sortProperty;

	private ListSortDirection sortDirection;

	private EventHandler sortChanged;

	protected static readonly PropertyDescriptor[] EmptyDescriptors;

	private readonly PropertyDescriptorCollection properties;
}
