/*
 * Fills the matching screen. OnInit reads the MatchingInfoRsp from its parameters, builds one row
 * per player with the player's name and tank name, and then passes the tank info to BindData.
 * BindData turns the tank info's type and tier lists into counted summaries. It is public, so it
 * can be called again with newer tank info. The static instance points at the live screen and is
 * cleared on destroy only while it still points here.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The matching screen ("UI/Matching/UIMatching"): the players of the match (MatchingInfoRsp, the
/// scenario's parameter), one row each with the name and the tank, and the tanks matched so far
/// (MatchingTankRsp): how many of each type, and of each tier.
/// </summary>
public class UIMatchInfoHandle : UIController
{
    public static UIMatchInfoHandle instance;

    public UILabel typeInfo;
    public UILabel levelInfo;
    public UIGrid grid;
    /// <summary>
    /// Row template: the grid shows a copy of it for each player.
    /// </summary>
    public UIGrpMatchInfo item;

    public override void Awake()
    {
        base.Awake();
        // base.Awake runs first so the page buttons are wired as in any UIController.
        instance = this;
    }

    public override void OnInit(Parameters p)
    {
        Message.MatchingInfoRsp info = p == null ? null : p.obj as Message.MatchingInfoRsp;
        // A missing parameter, or one that is not a MatchingInfoRsp, leaves the grid and labels as
        // they were.
        if (info == null)
        {
            return;
        }
        Common.SmartGrid(grid, info.playerInfo.Count, item.gameObject);
        for (int i = 0; i < info.playerInfo.Count; i++)
        {
            Struct.MatchingPlayerInfo player = info.playerInfo[i];
            UIGrpMatchInfo row = grid.transform.GetChild(i).GetComponent<UIGrpMatchInfo>();
            row.LabelName.text = player.name.ToString();
            // A tankid missing from the Tank table shows an empty state instead of calling Get.
            row.LabelState.text = Table.Tank.datas.ContainsKey((uint)player.tankid) ? Table.Tank.Get((uint)player.tankid).Name : string.Empty;
        }
        BindData(info.tankInfo);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void BindData(Struct.MatchingTankInfo info)
    {
        StringBuilder types = new StringBuilder();
        foreach (KeyValuePair<short, int> type in Count(info.type))
        {
            types.AppendFormat("{0} x{1}  ", TypeName(type.Key), type.Value);
        }
        // Each entry ends with two spaces, and TrimEnd drops the last pair.
        typeInfo.text = types.ToString().TrimEnd();

        StringBuilder levels = new StringBuilder();
        foreach (KeyValuePair<short, int> level in Count(info.level))
        {
            levels.AppendFormat("{0} x{1}  ", Common.GetRomaNum((uint)level.Key), level.Value);
        }
        levelInfo.text = levels.ToString().TrimEnd();
    }

    /// <summary>
    /// Tallies each value, e.g. [3,1,3] gives {1:1, 3:2}; SortedDictionary lists keys in ascending
    /// order, so lower tiers and types come first.
    /// </summary>
    static SortedDictionary<short, int> Count(List<short> values)
    {
        SortedDictionary<short, int> counts = new SortedDictionary<short, int>();
        foreach (short v in values)
        {
            int n;
            counts.TryGetValue(v, out n);
            counts[v] = n + 1;
        }
        return counts;
    }

    static string TypeName(short type)
    {
        switch (type)
        {
            case (short)DriveType.LD_T:
                return Common.Localized("轻型坦克");
            case (short)DriveType.MD_T:
                return Common.Localized("主战坦克");
            case (short)DriveType.HD_T:
                return Common.Localized("重型坦克");
            // Types other than the three drive types show their raw number.
            default:
                return type.ToString();
        }
    }
}
