using System.Collections.Generic;

namespace DataWrapper
{
	/// <summary>
	/// Each owned tank's item slots, keyed by tank id: battle items (TankInfo.supplyItem), cost
	/// items (TankInfo.material) and coatings (TankInfo.coating), each with its auto-buy flag.
	/// PlayerTank.SetInfo and the tank update handlers replace a tank's entries.
	/// </summary>
	public class PlayerBattleItems
	{
		public Dictionary<int, TankItemInfo> battleItems = new Dictionary<int, TankItemInfo>();
		public Dictionary<int, TankItemInfo> costItems = new Dictionary<int, TankItemInfo>();
		public Dictionary<int, TankItemInfo> coatingItems = new Dictionary<int, TankItemInfo>();
		/// <summary>
		/// The tank's battle item slots, or null when the server has sent none for it.
		/// </summary>
		public TankItemInfo FindTankBattleItems(int tankId)
		{
			TankItemInfo result = null;
			this.battleItems.TryGetValue(tankId, out result);
			return result;
		}
		/// <summary>
		/// The tank's cost item slots, or null when the server has sent none for it.
		/// </summary>
		public TankItemInfo FindTankCostItems(int tankId)
		{
			TankItemInfo result = null;
			this.costItems.TryGetValue(tankId, out result);
			return result;
		}
	}
}
