/*
 * Gives index-only read access to a private List<T>, and out-of-range indices throw from that
 * list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ReadOnlyList<T> where T : class
{
	[IndexerName("Item")]
	public T this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	private List<T> items;
}
