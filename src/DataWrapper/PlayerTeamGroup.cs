namespace DataWrapper
{
	/// <summary>
	/// The tanks the player can send into battle: the owner's garage. A tank id that the player
	/// does not own has no entry, so a battle tank change to it is never requested.
	/// </summary>
	public class PlayerTeamGroup
	{
		private Player owner;
		public PlayerTeamGroup(Player owner)
		{
			this.owner = owner;
		}
		/// <summary>
		/// The owned tank with this id, or null.
		/// </summary>
		public PlayerTank getTankData(int tankId)
		{
			return this.owner.FindTank(tankId);
		}
	}
}
