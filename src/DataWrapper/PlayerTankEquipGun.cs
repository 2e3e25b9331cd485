using Table;

namespace DataWrapper
{
	/// <summary>
	/// A gun the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default gun: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipGun
	{
		public int id;
		public int level;
		public PlayerTankEquipGun(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentGun data
		{
			get
			{
				return TankComponentGun.Get((uint)this.id);
			}
		}
	}
}
