/*
 * Builds one UIBattleKillInf row per player of a group, cloned from a hidden template. UpdateInfs
 * sorts the players and binds the rows from the highest-ranked down. A click on the grid toggles
 * the shared detailed flag, which slides both team grids and the minimap and shows or hides tank
 * names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIBattleKillGrid : MonoBehaviour
{
    public UIBattleKillInf item;

    protected List<BattlePlayer> battlePlayers;

    protected int group;
    protected List<UIBattleKillInf> killInfs = new List<UIBattleKillInf>();
    public TweenPosition tweenPos;
    public TweenPosition miniMapTween;

    /// <summary>
    /// The flag is static, so both kill grids share one detailed setting.
    /// </summary>
    public static bool detailed;

    void Awake()
    {
        tweenPos = GetComponent<TweenPosition>();
        tweenPos.enabled = false;
        miniMapTween.enabled = false;
        UIEventListener.Get(gameObject).onClick = Tween;
        item.gameObject.SetActive(false);
        // The grid starts in the detailed layout, and detailed is set to true to match.
        tweenPos.PlayForward();
        detailed = true;
    }

    /// <summary>
    /// Both grids are moved through UIBattle.instance, so a click on either panel moves both of
    /// them and the minimap.
    /// </summary>
    public void Tween(GameObject go)
    {
        detailed = !detailed;
        if (detailed)
        {
            UIBattle.instance.playerKillGroup.tweenPos.PlayForward();
            UIBattle.instance.enemyKillGroup.tweenPos.PlayForward();
            miniMapTween.PlayForward();
        }
        else
        {
            UIBattle.instance.playerKillGroup.tweenPos.PlayReverse();
            UIBattle.instance.enemyKillGroup.tweenPos.PlayReverse();
            miniMapTween.PlayReverse();
        }
        BattlePlayer player;
        foreach (var i in BattlePlayerManager.players.Values)
        {
            player = i;
            if (player.playerTank.tankUI != null)
            {
                player.playerTank.tankUI.ShowName(detailed);
            }
        }  
    }

    public void BindGroup(int group)
    {
        this.group = group;

        // Rows are only created here, one per team member at bind time; UpdateInfs needs killInfs
        // to be at least as long as battlePlayers.
        battlePlayers = BattlePlayerManager.GetTeamPlayers(group);
        for (int i = 0; i < battlePlayers.Count; i++)
        {
            UIBattleKillInf inf = Instantiate(item);
            inf.gameObject.SetActive(true);
            Common.AddToParent(inf.transform, gameObject.transform);
            killInfs.Add(inf);
        }
        gameObject.GetComponent<UIGrid>().Reposition();
        UpdateInfs();
    }

    public void UpdateInfs()
    {
        battlePlayers.Sort(new BattlePlayerCompare());
        int j = 0;
        // The sort is ascending, so walking backward puts the greatest player in row 0.
        for (int i = battlePlayers.Count - 1; i >= 0; i--)
        {
            killInfs[j].BindPlayer(battlePlayers[i]);
            j++;
        }
    }

    public class BattlePlayerCompare : IComparer<BattlePlayer>
    {
        /// <summary>
        /// Alive ranks above dead, then higher Level, then higher Type. For example, an alive level
        /// 5 tank lands above a dead level 8 tank.
        /// </summary>
        public int Compare(BattlePlayer x, BattlePlayer y)
        {
            if (x.playerTank.IsAlive() && !y.playerTank.IsAlive()) return 1;
            if (!x.playerTank.IsAlive() && y.playerTank.IsAlive()) return -1;

            uint levelx = x.playerTank.data.Level;
            uint levely = y.playerTank.data.Level;
            if (levelx > levely)
            {
                return 1;
            }
            else if (levelx < levely)
            {
                return -1;
            }
            
            uint typex = x.playerTank.data.Type;
            uint typey = y.playerTank.data.Type;
            if (typex > typey)
            {
                return 1;
            }
            else if (typex < typey)
            {
                return -1;
            }
            return 0;
        }
    }
}
