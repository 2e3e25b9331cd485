using Table;

namespace DataWrapper
{
	/// <summary>
	/// A turret the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default turret: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipTurret
	{
		public int id;
		public int level;
		public PlayerTankEquipTurret(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentTurret data
		{
			get
			{
				return TankComponentTurret.Get((uint)this.id);
			}
		}
	}
}
