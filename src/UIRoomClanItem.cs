/// <summary>
/// A member of the player's clan in the PVP room's invite list; the tag is the clan's own.
/// </summary>
public class UIRoomClanItem : UIRoomInviteItem<Struct.ClansMember>
{
    public override void Refresh(Struct.ClansMember data)
    {
        Message.ClansDetailRsp clan = DataProxy.Get<ClansInfoModel>().detailInfo;
        string tag = clan != null ? clan.shortName.ToString() : string.Empty;
        Bind(data.uid, data.name.ToString(), tag, data.state == (byte)Struct.ClansMember.State.OnLine);
    }
}
