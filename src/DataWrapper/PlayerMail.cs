using System.Collections.Generic;

namespace DataWrapper
{
	/// <summary>
	/// The player's mails for the news list, and whether new mail came in since the list was
	/// last opened (NewsView clears the flag when it opens).
	/// </summary>
	public class PlayerMail
	{
		public List<Mail> mails = new List<Mail>();
		public bool isNewComming;
	}
}
