/*
 * Shows the latest world chat line as "name: content" in the attached label, cut to a byte budget
 * with "..." appended. Awake sizes the budget and shows the last stored chat, if any; other code
 * can call ShowChat later through instance.
 */
using UnityEngine;

public class UIMainWorldChat : MonoBehaviour {
	public static UIMainWorldChat instance;
	protected UILabel label;
	private int charCount;
	
	void Awake()
	{
		instance = this;
		label = GetComponent<UILabel>();
		// For example, a width of 300 and font size 20 gives 15 per line, which times 2 lines
		// times 2 gives a budget of 60.
		charCount = Mathf.CeilToInt(label.localSize.x/label.fontSize)*label.maxLineCount*2;
		if(FriendChatModel.worldChats.Count>0)
		{
			ShowChat(FriendChatModel.worldChats[FriendChatModel.worldChats.Count-1]);
		}
	}
	
	public  void ShowChat(Struct.ChatContentInfo data)
	{
		// 最后一次世界聊天内容
		string text = data.name.ToString() + ": " + data.content.ToString();
		byte[] bytes = System.Text.Encoding.Default.GetBytes(text.ToCharArray());
		if (bytes.Length > charCount) {
			string totalCha = string.Empty;
			int currentRealCount = 0;
			char[] w = new char[1];
			char[] cs = System.Text.Encoding.Default.GetChars (bytes, 0, bytes.Length);
			for (int i = 0; i < cs.Length; i++) {
				w[0] = cs[i];
				// A character that encodes to two bytes counts as two, others as one. The loop
				// stops once the count passes charCount - 4, leaving room for the "...".
				int cou = System.Text.Encoding.Default.GetByteCount(w);
				if(cou == 2)
				{
					currentRealCount += 2;
				}
				else {
					currentRealCount ++;
				}
				if(currentRealCount > charCount - 4)
				{
					break;
				}
				totalCha += cs[i];
			}
			text =  totalCha + "...";
		}
		
		label.text = text;
	}
	
}
