namespace DataWrapper
{
	/// <summary>
	/// The six part slots of a tank. The integer value is the pos field of the TankComponent*
	/// requests and replies, so the order must match the server's slot numbers.
	/// </summary>
	public enum EquipType
	{
		Gun,
		Turret,
		Radio,
		Engine,
		Track,
		Body
	}
}
