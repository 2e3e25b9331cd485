using System;
using System.Collections.Generic;
using Struct;

/// <summary>
/// The social data the lobby shows: friends by uid, unread chat counts per friend uid, and the
/// world and room chat lines in arrival order. The friend chat handler fills it.
/// </summary>
public static class FriendChatModel
{
	public static Dictionary<int, FriendInfo> friendList = new Dictionary<int, FriendInfo>();
	public static Dictionary<int, int> unreadChats = new Dictionary<int, int>();
	public static List<ChatContentInfo> worldChats = new List<ChatContentInfo>();
	/// <summary>
	/// Lines said in the current room; dropped when the player leaves it.
	/// </summary>
	public static List<ChatContentInfo> roomChats = new List<ChatContentInfo>();
	/// <summary>
	/// Unread lines over all friends.
	/// </summary>
	public static int unreadTotal
	{
		get
		{
			int result = 0;
			foreach (int current in unreadChats.Values)
			{
				result += current;
			}
			return result;
		}
	}
	public static void ClearRoomChats()
	{
		roomChats.Clear();
	}
	/// <summary>
	/// List order: online friends first, then by name.
	/// </summary>
	public static int CompareFriend(FriendInfo x, FriendInfo y)
	{
		return Compare(x.state == (byte)FriendInfo.State.OnLine, x.name.ToString(), y.state == (byte)FriendInfo.State.OnLine, y.name.ToString());
	}
	/// <summary>
	/// List order: online clan members first, then by name.
	/// </summary>
	public static int CompareFriend(ClansMember x, ClansMember y)
	{
		return Compare(x.state == (byte)ClansMember.State.OnLine, x.name.ToString(), y.state == (byte)ClansMember.State.OnLine, y.name.ToString());
	}
	private static int Compare(bool xOnLine, string xName, bool yOnLine, string yName)
	{
		if (xOnLine != yOnLine)
		{
			return xOnLine ? -1 : 1;
		}
		return string.Compare(xName, yName, StringComparison.Ordinal);
	}
}
