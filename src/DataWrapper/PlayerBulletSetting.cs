using System.Collections.Generic;

namespace DataWrapper
{
	/// <summary>
	/// Each owned tank's shell loadout, keyed by tank id. PlayerTank.SetInfo and the tank update
	/// handlers replace a tank's entry from TankInfo.bullet / bulletAutoBuy.
	/// </summary>
	public class PlayerBulletSetting
	{
		public Dictionary<int, TankItemInfo> infos = new Dictionary<int, TankItemInfo>();
		/// <summary>
		/// The tank's loadout, or null when the server has sent none for it.
		/// </summary>
		public TankItemInfo FindInfo(int tankId)
		{
			TankItemInfo result = null;
			this.infos.TryGetValue(tankId, out result);
			return result;
		}
		/// <summary>
		/// How many shells of the gun's bullet type at index the tank carries. 0 when the tank has
		/// no loadout or the loadout is shorter than index.
		/// </summary>
		public int FindConfig(int tankId, int index)
		{
			TankItemInfo info = this.FindInfo(tankId);
			if (info == null || index < 0 || index >= info.nums.Count)
			{
				return 0;
			}
			return info.nums[index];
		}
	}
}
