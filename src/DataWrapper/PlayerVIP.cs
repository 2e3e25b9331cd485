namespace DataWrapper
{
	/// <summary>
	/// The premium account. vipTime is the server time stamp (seconds) at which it runs out; it
	/// comes from PlayerBaseInfo.vip at login and from ResourceChangeRsp type 4 later. One shared
	/// instance lives in DataProxy (TankCoatingItemView reads it there; Player.VIP returns it).
	/// </summary>
	public class PlayerVIP
	{
		public int vipTime;
		/// <summary>
		/// True while vipTime lies after the server's current time.
		/// </summary>
		public bool isVip()
		{
			return (long)this.vipTime > (long)SysEnv.logicSrvTime;
		}
	}
}
