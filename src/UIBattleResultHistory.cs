/*
 * Builds a scrolling list of past battle results when the component wakes, and lets each row open
 * that result when clicked. Awake loads one row template and clones it once for each entry in
 * BattleResultModel.resultsList. BindResult fills each clone from its result message and names the
 * clone after the result's key. OnClickResult later reads that name back and passes it to
 * BattleResultModel. The static instance field shows OnClickResult whether the history panel still
 * exists.
 */
using UnityEngine;

/// <summary>
/// UI Result history.
/// </summary>
public class UIBattleResultHistory : MonoBehaviour 
{
    public UIGrid					    grid;
    /// <summary>
    /// Hidden row template loaded in Awake. Each row is a clone of it, and OnDestroy destroys it.
    /// </summary>
    protected GameObject                item = null;

    /// <summary>
    /// Set in Awake and never cleared here. When it is null, OnClickResult destroys the clicked
    /// row.
    /// </summary>
    protected static UIBattleResultHistory  instance = null;
    
	void Awake()
    {
        instance = this;
        item = Common.GenerateResource("UI/BattleHistory/UIBattleHistoryItem", ObjectState.State.Normal);
        // Tween playback is turned off on the template, so every clone starts with it off too.
        item.GetComponent<TweenPosition>().enabled = false;
        BindResults();
    }

    void OnDestroy()
    {
        if (item)
        {
            Destroy(item);
        }

        item = null;
    }

    void BindResults ()
	{
		// The template is active while it is copied so that each clone starts active. It is then
		// hidden again, so it does not show as an extra row.
		item.SetActive (true);
        // Walks the list from the end, so the last entry in resultsList becomes the first row. For
        // example, with three results the rows are bound from index 2, then 1, then 0.
        for (int i = BattleResultModel.resultsList.Count - 1; i >= 0; i--)
        {
            GameObject clone = MonoBehaviour.Instantiate (item) as GameObject;
            Common.AddToParent (clone.transform, grid.transform);
            BindResult (clone, BattleResultModel.resultsList[i]);
        }
		grid.Reposition ();

		item.SetActive (false);
	}

    public static void OnClickResult(GameObject go)
    {
        // The row's name holds the key that BindResult wrote, so Int64.Parse turns it back into
        // the number that identifies the result.
        BattleResultModel.OnShowBattleResult(System.Int64.Parse(go.name));

        if (instance == null)
        {
            Object.Destroy(go);
        }
    }

    public static void BindResult(GameObject go, Message.BattleResultRsp data)
    {
        // The key is stored as the GameObject name so the click handler can find the result
        // without a separate lookup table.
        go.name = BattleResultModel.GetKey(data).ToString();
        UIEventListener.Get(go).onClick = OnClickResult;
        UIObjectMap GOMap = go.GetComponent<UIObjectMap>();
        Struct.BattleResultInfo myBattleInfo = null;
        // Finds the local player's entry by SysEnv.userID. The outcome label and the tank name
        // below both read from it.
        foreach(var result in data.resultInfo)
        {
            if(result.userid == SysEnv.userID)
            {
                myBattleInfo = result;
                break;
            }
        }

        UILabel modelLabel = GOMap.Get("win").GetComponent<UILabel>();

        // A winGroup of 2 picks the first localized key. If winGroup matches the player's own
        // group, the second key is used, and any other value gives the third.
        if (data.winGroup == 2)
        {
            modelLabel.text = Common.Localized("平局");
        }
        else if(data.winGroup == myBattleInfo.group)
        {
            modelLabel.text = Common.Localized("胜利");
        }
        else
        {
            modelLabel.text = Common.Localized("失败");
        }

        // Gains are searched on their own, apart from resultInfo. When the player has no gains
        // entry, coin and exp show "0".
        Struct.BattleGainsInfo myInfo = null;
        for (int i = 0; i < data.gains.Count; i++)
        {
            if (data.gains[i].userid == SysEnv.userID)
            {
                myInfo = data.gains[i];
                break;
            }
        }

        if (myInfo != null)
        {
            modelLabel = GOMap.Get("coin").GetComponent<UILabel>();
            modelLabel.text = myInfo.realCoin.ToString();
            modelLabel = GOMap.Get("exp").GetComponent<UILabel>();
            modelLabel.text = myInfo.exp.ToString();
        }
        else
        {
            modelLabel = GOMap.Get("coin").GetComponent<UILabel>();
            modelLabel.text = "0";
            modelLabel = GOMap.Get("exp").GetComponent<UILabel>();
            modelLabel.text = "0";
        }

        modelLabel = GOMap.Get("tankName").GetComponent<UILabel>();
        modelLabel.text = Table.Tank.Get((uint)myBattleInfo.tankid).Name;

        modelLabel = GOMap.Get("battleInf").GetComponent<UILabel>();
        Table.Battlefield battleMap = Table.Battlefield.Get((uint)data.mapID);
        string mapName = battleMap.Name;
        // The time stamp is converted with Common.StampToDateTime and shown with a 12-hour clock,
        // for example "2020/01/05 03:04:05".
        string stamp = Common.StampToDateTime(data.time.ToString()).ToString("yyyy/MM/dd hh:mm:ss");
        modelLabel.text = mapName + " " +stamp;

        UITexture GOTex = GOMap.Get("mapIcon").GetComponent<UITexture>();
        // Loads the minimap image by the SmallMap field of the Map table row. That row uses the
        // same mapID as the Battlefield row whose name is shown.
        GOTex.mainTexture = Common.LoadResource ("MiniMap/" + Table.Map.Get((uint)data.mapID).SmallMap, GOTex) as Texture;
    }
}
