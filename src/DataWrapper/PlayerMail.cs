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

		/// <summary>
		/// The mails of a mail list reply join the news list.
		/// </summary>
		public void Add(List<Struct.MailInfo> list)
		{
			foreach (Struct.MailInfo info in list)
			{
				Mail mail = new Mail();
				mail.id = info.id;
				mail.mid = info.id.ToString();
				mail.title = info.title.ToString();
				mail.content = info.content.ToString();
				mail.dateTime = Common.StampToDateTime(info.time);
				mails.Add(mail);
			}
			isNewComming = true;
		}
	}
}
