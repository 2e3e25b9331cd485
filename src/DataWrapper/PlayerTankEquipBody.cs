using Table;

namespace DataWrapper
{
	/// <summary>
	/// A body the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default body: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipBody
	{
		public int id;
		public int level;
		public PlayerTankEquipBody(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentBody data
		{
			get
			{
				return TankComponentBody.Get((uint)this.id);
			}
		}
	}
}
