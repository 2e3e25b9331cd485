/*
 * One row of the battle loading screen. Awake clears the row and shows the waiting icon.
 * BindPlayer fills it from a room player's data and the tank table. SetLoaded switches the icon to
 * a check mark.
 */
using UnityEngine;



using Message;

public class UIBattleLoadingItem : MonoBehaviour
{
    public UISprite loading;
    public UILabel tankName;
    public UISprite tankLevel;
    public UILabel playerName;
    public UISprite tankType;
    public UITexture tankIcon;

    public GameObject isPlayer;
    public UISprite[] bgs;
    protected bool loaded;
    public GameObject team1;
    // Use this for initialization
    void Awake()
    {
        isPlayer.SetActive(false);
        tankName.text = string.Empty;
        playerName.text = string.Empty;
        tankType.alpha = 0;
        team1.gameObject.SetActive(false);
        loading.spriteName = "time";
    }


    void OnDestroy()
    {
        // Releases resources loaded in BindPlayer, which passes this item as the user to
        // Common.LoadResource.
        ResManager.RemoveUser(this);
    }
    public void BindPlayer(Struct.BattleRoomPlayerInfo data, int team)
    {
        tankType.alpha = 1f;
        Table.Tank t = Table.Tank.Get((uint)data.tankID);
        tankIcon.mainTexture = Common.LoadResource("TankIcons/" + t.ID, this) as Texture;
        tankName.text = t.Name;
        tankLevel.spriteName = "lv" + t.Level;
        // With a clan tag the name reads "[TAG]Name"; an empty tag shows the bare name.
        if (data.clanShortName.GetLength() > 0)
        {
            playerName.text = string.Format("[{0}]{1}",data.clanShortName.ToString(),data.name.ToString());
        }
        else
        {
            playerName.text = data.name.ToString();
        }
        tankType.spriteName = t.Type.ToString();
        if (data.userid == (long)SysEnv.userID)
        {
            isPlayer.SetActive(true);
        }
        // Team 0 leaves the badge hidden as Awake set it; any other number is written into the
        // badge's label.
        if (data.team != 0)
        {
            team1.gameObject.SetActive(true);
            team1.gameObject.GetComponentInChildren<UILabel>().text = data.team.ToString();
        }
    }


    public void SetLoaded()
    {
        // Repeated calls return here, so the icon switches only once.
        if (loaded)
        {
            return;
        }

        loaded = true;
        loading.spriteName = "Checked-Icon";
    }
}
