using Table;

namespace DataWrapper
{
	/// <summary>
	/// A track the player owns (an entry of TankDetailInfoListRsp's list for this slot) or a tank's
	/// default track: its table id and level. The row is looked up on every access.
	/// </summary>
	public class PlayerTankEquipTrack
	{
		public int id;
		public int level;
		public PlayerTankEquipTrack(int id, int level)
		{
			this.id = id;
			this.level = level;
		}
		public TankComponentTrack data
		{
			get
			{
				return TankComponentTrack.Get((uint)this.id);
			}
		}
	}
}
