using Table;

namespace DataWrapper
{
	/// <summary>
	/// A radio the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default radio: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipRadio
	{
		public int id;
		public int level;
		public PlayerTankEquipRadio(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentRadio data
		{
			get
			{
				return TankComponentRadio.Get((uint)this.id);
			}
		}
	}
}
