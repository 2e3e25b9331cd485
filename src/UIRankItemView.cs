using UnityEngine;

/// <summary>
/// One row of a player board: place, name with clan tag, and the board's score. The place comes
/// from the row's position in the list; a click opens that player's achievement screen.
/// </summary>
public class UIRankItemView : UIScrollItemInterface<Struct.RankInfo>
{
    public UISprite rankSprite;
    public UILabel rankLabel;
    public UILabel playerName;
    public UILabel score;
    /// <summary>
    /// Shown on the local player's own row.
    /// </summary>
    public GameObject self;
    /// <summary>
    /// Prefix of the medal sprites of the first three places.
    /// </summary>
    public string prefix = string.Empty;

    public Struct.RankInfo data;

    public override void Refresh(Struct.RankInfo data)
    {
        this.data = data;
        // The clan tag is prefixed in NGUI colour markup, as in the friend lists.
        if (data.clanShortName.GetLength() == 0)
        {
            playerName.text = data.name.ToString();
        }
        else
        {
            playerName.text = string.Format("[FFC600FF][{0}][-]{1}", data.clanShortName.ToString(), data.name.ToString());
        }
        score.text = data.score.ToString();
        self.SetActive(data.uid == (int)SysEnv.userID);
        UIEventListener.Get(gameObject).onClick = OnClickPlayer;
    }

    /// <summary>
    /// index is 0-based: the first three places show a medal sprite, the others the number.
    /// </summary>
    public override void SetIndex(int index)
    {
        int place = index + 1;
        rankLabel.text = place.ToString();
        rankSprite.spriteName = prefix + place.ToString();
        rankSprite.gameObject.SetActive(index < 3);
        rankLabel.gameObject.SetActive(index >= 3);
    }

    void OnClickPlayer(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.achievement, new Parameters(string.Format("uid={0},name={1},clanID={2}",
            data.uid, data.name, data.clanID)));
    }
}
