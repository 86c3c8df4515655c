public static class LookupTables
{
	private static readonly string[] knownNames = new string[2]
	{
		ResourceStrings.tds(114890476),
		ResourceStrings.tds(114885436)
	};
}
