using Table;

namespace DataWrapper
{
	/// <summary>
	/// A engine the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default engine: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipEngine
	{
		public int id;
		public int level;
		public PlayerTankEquipEngine(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentEngine data
		{
			get
			{
				return TankComponentEngine.Get((uint)this.id);
			}
		}
	}
}
