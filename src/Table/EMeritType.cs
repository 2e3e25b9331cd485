namespace Table
{
	/// <summary>
	/// Kinds of Honor rows (Honor.Type). An achievement is won in levels: its Level column lists
	/// the amount of each level, '|'-separated.
	/// </summary>
	public enum EMeritType
	{
		Achievement = 1,
	}
}
