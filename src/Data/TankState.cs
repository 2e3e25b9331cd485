namespace Data
{
	/// <summary>
	/// Values of a tank's detail.State: 0 idle in the garage, 1 in a battle.
	/// </summary>
	public static class TankState
	{
		public const int IdleLock = 0;
		public const int Battle = 1;
	}
}
