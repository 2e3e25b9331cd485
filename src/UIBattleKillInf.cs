/*
 * Shows one player's row in the kill list: level sprite, tank and player names, kill count and
 * team badge. Init runs lazily on the first BindPlayer to find the BG sprite and build the
 * colours. Each bind resets the badges, colours and alpha, so a row can be rebound to another
 * player.
 */
using UnityEngine;

public class UIBattleKillInf : MonoBehaviour
{
    public UISprite sprite_Level;
    public UILabel lb_TankName;
    public UILabel lb_KillNum;
    public UILabel lb_PlayerName;
    protected UISprite bg;
    private bool inited = false;

    protected Color playerBGColor;
    protected Color otherBGColor;

    public GameObject team1;
    public GameObject team2;

    protected void Init()
    {
        bg = base.transform.FindChild("BG").GetComponent<UISprite>();
        // The local player's row is orange and the others are black, both at half alpha before any
        // dimming for death.
        playerBGColor = new Color(255 / 255f, 153 / 255f, 0, 1);
        playerBGColor.a = 0.5f;
        otherBGColor = Color.black;
        otherBGColor.a = 0.5f;
        team1.gameObject.SetActive(false);
        team2.gameObject.SetActive(false);
        inited = true;
    }

    private string GetRomaSprite(uint lv, bool alive)
    {
        int aliveInt = 0;
        if (alive) aliveInt = 1;

        string str = string.Format("msg_lv{0}_{1}", lv, aliveInt);
        return str;
    }

    public void BindPlayer(BattlePlayer player)
    {
        TankBase t = player.playerTank;
        int killnum = player.killNum;

        if (!inited)
        {
            Init();
        }

        // The team badge goes on team1 for allies and team2 for enemies. Both are hidden first
        // and only the one that applies is shown again.
        team1.gameObject.SetActive(false);
        team2.gameObject.SetActive(false);
        if (BattlePlayer.self.basic.group == player.basic.group)
        {
            // A team of 0 means no badge is shown.
            if (player.basic.team != 0)
            {
                team1.gameObject.SetActive(true);
                team1.gameObject.GetComponentInChildren<UILabel>().text = player.basic.team.ToString();
            }
        }
        else
        {
            if (player.basic.team != 0)
            {
                team2.gameObject.SetActive(true);
                team2.gameObject.GetComponentInChildren<UILabel>().text = player.basic.team.ToString();
            }
        }

        // A dead tank's level sprite is greyed.
        sprite_Level.spriteName = SpriteNameHelper.GetRomaLV(t.data.Level);
        if (t.IsAlive())
        {
            sprite_Level.color = Color.white;
        }
        else
        {
            sprite_Level.color = Color.grey;
        }
        lb_TankName.text = t.data.Name;
        lb_PlayerName.text = player.playername;
        if (t.isPlayer)
        {
            bg.color = playerBGColor;
        }
        else
        {
            bg.color = otherBGColor;
        }
        
        // Zero kills leave the label blank instead of showing 0.
        if (killnum > 0)
        {
            lb_KillNum.text = killnum.ToString();
        }
        else
        {
            lb_KillNum.text = string.Empty;
        }
        // A dead player gets a 0.1 alpha background and grey names. An alive player goes back to
        // 0.5 alpha and white, which undoes an earlier dead bind of this row.
        if (!t.IsAlive())
        {
            Color c = bg.color;
            c.a = 0.1f;
            bg.color = c;
            lb_TankName.color = Color.gray;
            lb_PlayerName.color = Color.gray;
        }
        else
        {
            Color c = bg.color;
            c.a = 0.5f;
            bg.color = c;
            lb_TankName.color = Color.white;
            lb_PlayerName.color = Color.white;
        }
    }
}
