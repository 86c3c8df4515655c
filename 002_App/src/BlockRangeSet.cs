using System;

internal sealed class BlockRangeSet : RecordBase
{
	private string name;

	private bool isLoaded;

	private bool isModified;

	private BlockRange[] ranges = Array.Empty<BlockRange>();

	private int currentIndex = -1;

	private int previousIndex = -1;
}
