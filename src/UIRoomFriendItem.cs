/// <summary>
/// A friend in the PVP room's invite list.
/// </summary>
public class UIRoomFriendItem : UIRoomInviteItem<Struct.FriendInfo>
{
    public override void Refresh(Struct.FriendInfo data)
    {
        Bind(data.uid, data.name.ToString(), data.clanShortName.ToString(), data.state == (byte)Struct.FriendInfo.State.OnLine);
    }
}
