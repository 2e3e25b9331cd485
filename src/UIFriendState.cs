/*
 * Renders one row of a friend or clan-member list: name with an optional clan tag, a status sprite
 * and online dot, an unread badge and a selection highlight. SetData fills it from a FriendInfo,
 * while Refresh builds a FriendInfo from a clan member plus the cached clan detail. The static
 * current and currentFriendUID remember the selected friend across rows. SetParent uses that uid
 * to reselect the matching row, restores its unread count and registers the row in the parent's
 * friendMap.
 */
using UnityEngine;
using DortaLix;

public class UIFriendState : UIScrollItemInterface<Struct.ClansMember, UIFriendChat>
{
    public UISprite state;
    public UISprite online;
    public UILabel name;
    public UILabel unread;
    public UISprite selected;

    protected Struct.FriendInfo data;
    protected static UIFriendState _current;

    public static int currentFriendUID;

    public static UIFriendState current
    {
        set
        {
            _current = value;

            // Setting null clears the uid to 0; otherwise it copies the row's uid, so the choice
            // survives when rows are rebuilt.
            if (null != _current)
                currentFriendUID = _current.GetData().uid;
            else
                currentFriendUID = 0;
        }

        get
        {
            return _current;
        }
    }

    void Awake()
    {
        // Rows start unselected with no badge until SetParent or SetUnread says otherwise.
        selected.alpha = 0;
        SetUnread(0);
    }

    public Struct.FriendInfo GetData()
    {
        return data;
    }

    public void SetData(Struct.FriendInfo inf)
    {
        data = inf;
        // With no clan short name the plain name is shown; otherwise the tag is prefixed in an
        // NGUI color block, e.g. [FFC600FF][ABC][-]Name.
        if (inf.clanShortName.GetLength() == 0)
        {
            name.text = inf.name.ToString();
        }
        else
        {
            name.text = string.Format("[FFC600FF][{0}][-]{1}", inf.clanShortName.ToString(), inf.name.ToString());
        }

        uint s = inf.state;
        state.alpha = 1f;

        // States 100 and 200 pick the one-way and stranger sprites, greyed; any other state uses
        // the friend sprite, white with a green dot only when the state is 1.
        if (inf.state == 100)
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateOneway);
            state.color = Color.grey;
            online.color = Color.grey;
        }
        else if (inf.state == 200)
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateStranger);
            state.color = Color.grey;
            online.color = Color.grey;
        }
        else
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateFriend);

            if (inf.state == 1)
            {
                state.color = Color.white;
                online.color = Color.green;
            }
            else
            {
                online.color = Color.grey;
                state.color = Color.grey;
            }
        }
    }

    public void OnSelected(bool b)
    {
        if (b)
            selected.alpha = 1;
        else
            selected.alpha = 0;
    }

    public void SetUnread(int i)
    {
        if (0 == i)
        {
            unread.alpha = 0;
        }
        else
        {
            unread.alpha = 1;
            unread.text = i.ToString();
        }
    }

    public override void Refresh(Struct.ClansMember data)
    {
        // Requires a cached clan detail, since its id and short name fill the FriendInfo; clan
        // members always get the tag prefix, even when the short name is empty.
        var clanInfo = DataProxy.Get<ClansInfoModel>().detailInfo;

        this.data = new Struct.FriendInfo();
        this.data.clanID = clanInfo.id;
        this.data.clanShortName = clanInfo.shortName;
        this.data.name = data.name;
        this.data.state = data.state;
        this.data.uid = data.uid;
        name.text = string.Format("[FFC600FF][{0}][-]{1}", clanInfo.shortName.ToString(), data.name.ToString());

        uint s = data.state;
        state.alpha = 1f;

        if (data.state == 100)
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateOneway);
            state.color = Color.grey;
            online.color = Color.grey;
        }
        else if (data.state == 200)
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateStranger);
            state.color = Color.grey;
            online.color = Color.grey;
        }
        else
        {
            state.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.friend_stateFriend);

            if (data.state == 1)
            {
                state.color = Color.white;
                online.color = Color.green;
            }
            else
            {
                online.color = Color.grey;
                state.color = Color.grey;
            }
        }
    }

    public override void SetParent(MonoBehaviour mono)
    {
        base.SetParent(mono);

        // Matching the static uid reselects this row after the list is rebuilt.
        if (data.uid == currentFriendUID)
            parent.SelectFriend(this);

        // Unread counts come from FriendChatModel.unreadChats keyed by uid; a missing key hides
        // the badge.
        if (FriendChatModel.unreadChats.ContainsKey(data.uid))
            SetUnread(FriendChatModel.unreadChats[data.uid]);
        else
            SetUnread(0);

        parent.friendMap.Add(data.uid, this);
    }
}
