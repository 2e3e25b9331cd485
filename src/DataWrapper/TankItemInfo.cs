using System.Collections.Generic;

/// <summary>
/// One tank's loadout of a kind (bullets, battle items, cost items or coatings), as the server
/// sends it in TankInfo: the id or count per slot, and whether the server refills it by itself
/// after a battle. Global, as the handlers that fill it do not import DataWrapper.
/// </summary>
public class TankItemInfo
{
	public bool autoBuy;
	/// <summary>
	/// Bullets: the count per shell type of the gun, in the gun's ApplyBulletType order. Battle,
	/// cost and coating items: the item id per slot, 0 or below for an empty slot.
	/// </summary>
	public List<int> nums = new List<int>();
}
