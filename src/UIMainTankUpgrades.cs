/*
 * Drives the tank upgrade panel for Player.instance.currentSelectedTank. It has five equipment
 * slots in grid (gun, turret, engine, track and radio as slots 0 to 4) and three next-tank slots
 * in tankGrid. Refresh works out which next tanks can be researched and which equipment can be
 * upgraded, along with the parking, spare-experience and pilot flags, and writes them into
 * PlayerTank state, Player state and RedPointManager. Clicking a next-tank slot loads the research
 * scenario and selects the tank-tree id that RefreshNextTanks stored in that slot's GameObject
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataWrapper;

public class UIMainTankUpgrades : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the panel that woke most recently.
    /// </summary>
    public static UIMainTankUpgrades instance;

    public UIGrid grid;
    public UIGrid tankGrid;
    private int curExp;

    /// <summary>
    /// Static, so it is shared by every instance of this panel; RefreshEquipment clears it and
    /// RefreshEquip can only raise it.
    /// </summary>
    private static bool canUpgradeEquip = false;

    void Awake()
    {
        instance = this;
        // Expects at least five children under grid and three under tankGrid.
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(grid.GetChild(i).gameObject).onClick = UpgradeTank;
        }
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(tankGrid.transform.GetChild(i).gameObject).onClick = ResearchTank;
        }

    }

    //上面5个格子点击
    void UpgradeTank(GameObject go)
    {
        // Every slot click opens the same detail view for the currently selected tank, whichever
        // slot it was; go is not used.
        Common.HideLoading();
        UIPlayerBasicProp.OnViewTankDetail(1, DataWrapper.Player.instance.currentSelectedTank.tankId);
    }

    void ResearchTank(GameObject go)
    {
        // The handler is registered before LoadScenerio so it is in place when loading finishes.
        // int.Parse throws if the slot name is not a number, and the name only becomes a number
        // once RefreshNextTanks has renamed the slot.
        ALoader.SetOnFinish(EScenario.tankResearch, () =>
        {
            SystemLoader.Instance.StartCoroutine(Do(int.Parse(go.name)));
        });

        SystemLoader.LoadScenerio(EScenario.tankResearch);
    }

    IEnumerator Do(int id)
    {
        // Waits one frame, so TankResearch.instance is used after the load-finished callback has
        // returned.
        yield return null;
        TankResearch.instance.SelectItem(id);
        // Assigning with = replaces any click handler already on the close button, so closing the
        // research screen returns to the main screen.
        UIEventListener.Get(TankResearch.instance.close.gameObject).onClick = (g) => {
            Common.BackMain();
        };
    }

    //下面三坦克
    public void RefreshNextTanks()
    {
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.currentSelectedTank;
        // Slots are indexed directly by position in nextTanks, so at most three next tanks can be
        // shown; slots past nextTanks.Length stay hidden.
        ushort[] nextTanks = Table.TankTree.GetNextTank(tank.data.ID);
        for (int i = 0; i < 3; i++)
        {
            this.tankGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        bool canResearch = false;
        for (int i = 0; i < nextTanks.Length; i++)
        {
            var val = Table.TankTree.Get(nextTanks[i]);
            var go = this.tankGrid.transform.GetChild(i).gameObject;
            // ResearchTank parses this name when the slot is clicked.
            go.name = nextTanks[i].ToString();
            go.SetActive(true);
            var map = go.GetComponent<UIObjectMap>();
            map.Get("name").GetComponent<UILabel>().text = Table.Tank.Get(val.TankID).Name;
            GameObject owned = map.Get("owned");
            GameObject exp = map.Get("exp");

            // An owned tank shows the owned label without an experience figure and never counts
            // toward canResearch.
            if (Player.instance.FindTank((int)val.TankID) != null)
            {
                owned.SetActive(true);
                owned.GetComponent<UILabel>().text = Common.Localized("已拥有");
                exp.SetActive(false);
            }
            else
            {
                // remain is the tank's experience minus the research cost. With 800 experience and
                // a cost of 1000, remain is -200 and the shortfall is shown. With exactly 1000
                // experience, remain is 0 and the tank is researchable.
                int remain = (int)(tank.GetTankExp() - val.ExpCost);
                if (remain < 0)
                {
                    owned.SetActive(false);
                    exp.SetActive(true);
                    exp.GetComponent<UILabel>().text = remain.ToString();
                }
                else
                {
                    exp.SetActive(false);
                    owned.SetActive(true);
                    owned.GetComponent<UILabel>().text = Common.Localized("可研发");
                    canResearch = true;
                }
            }
        }
        // True when at least one unowned next tank is affordable; the same value drives both the
        // red point and the tank state.
        RedPointManager.Trigger(RedPointModule.tankResearch, canResearch);
        tank.SetState(DataWrapper.PlayerTank.State.canResearchNextTank, canResearch);
    }

    public void Refresh()
    {
        RefreshNextTanks();
        RefreshEquipment();
        RefreshPacking();

        if(UIMainBuyParking.instance != null)
        {
            UIMainBuyParking.instance.UpdateParking();
        }
    }

    void RefreshPacking()
    {
        // buyParking is true only when no parking remains, goldNew is at least 250 and the player
        // has 20 or fewer tanks. For example, 0 parking, 300 gold and 21 tanks gives false.
        if (Player.instance.remainParking == 0 && Player.instance.goldNew >= 250u)
        {
            if (Player.instance.tanks.Count <= 20)
            {
                Player.instance.SetState(Player.State.buyParking, true);//扩充停车场
            }
            else
            {
                Player.instance.SetState(Player.State.buyParking, false);
            }
        }
        else
        {
            Player.instance.SetState(Player.State.buyParking, false);
        }

        //是否可以出售坦克
        if (Player.instance.remainParking == 0)
        {
            Player.instance.SetState(Player.State.sellTank, true);
        }
        else
        {
            Player.instance.SetState(Player.State.sellTank, false);
        }
        //是否有多余的熟练度可以分配
        bool hasGlobalExp = false;
        foreach (DataWrapper.PlayerTank tankState in Player.instance.tanks)
        {
            // GType 0 tanks count only when elite, GType 1 tanks count with any positive DevExp,
            // and other GType values never count; the first match ends the scan.
            if (tankState.data.GType == 0 && tankState.isElite() && tankState.detail.DevExp > 0)
            {
                hasGlobalExp = true;
                break;
            }
            else if (tankState.data.GType == 1 && tankState.detail.DevExp > 0)
            {
                hasGlobalExp = true;
                break;
            }
        }
        Player.instance.SetState(Player.State.hasGlobalExp, hasGlobalExp);

        //是否可以任命新的驾驶员
        float per = CrewManager.GetCrew(Player.instance.currentSelectedTank.id).GetProficencyPercent();
        // This is an exact float comparison, so any proficiency short of exactly 1 sets addPilot.
        if (per != 1f)
        {
            Player.instance.SetState(Player.State.addPilot, true);
        }
        else
        {
            Player.instance.SetState(Player.State.addPilot, false);
        }
    }

    //显示装备相关
    public void RefreshEquipment()
    {
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.currentSelectedTank;
        curExp = (int)tank.GetTankExp();
        // Each component field is a '|'-separated list of ids, which RefreshEquip reads as tiers
        // from first to last.
        string[] gunIds = tank.data.GunID.Split('|');
        string[] turretIds = tank.data.TurretID.Split('|');
        string[] radioIds = tank.data.RadioID.Split('|');
        string[] engineIds = tank.data.EngineID.Split('|');
        string[] trackIds = tank.data.TrackID.Split('|');

        // Must be cleared before the five RefreshEquip calls, since they can only set it to true.
        canUpgradeEquip = false;

        // Arguments follow slot order, so engine ids go to slot 2 and radio ids to slot 4, which
        // differs from the order of the Split calls above.
        this.RefreshEquip(0, grid.GetChild(0).gameObject.GetComponent<UIObjectMap>(), gunIds);
        this.RefreshEquip(1, grid.GetChild(1).gameObject.GetComponent<UIObjectMap>(), turretIds);
        this.RefreshEquip(2, grid.GetChild(2).gameObject.GetComponent<UIObjectMap>(), engineIds);
        this.RefreshEquip(3, grid.GetChild(3).gameObject.GetComponent<UIObjectMap>(), trackIds);
        this.RefreshEquip(4, grid.GetChild(4).gameObject.GetComponent<UIObjectMap>(), radioIds);
        // Written only after all five slots are checked, so it is true when any slot can be
        // upgraded.
        tank.SetState(PlayerTank.State.canUpgrade, canUpgradeEquip);
        RedPointManager.Trigger(RedPointModule.tankEquipUpgrade, canUpgradeEquip);

        tank.SetState(PlayerTank.State.canUse, !tank.isInBattle());
    }

    void RefreshEquip(int idx, UIObjectMap map, string[] ids)//格子序号
    {
        PlayerTank tank = DataWrapper.Player.instance.currentSelectedTank;
        string equipName = string.Empty;
        string curID = string.Empty;
        // idx chooses both the component and its table; values outside 0 to 4 leave the name and
        // the current id empty.
        switch (idx)
        {
            case 0:
                equipName = Common.Localized("火炮");
                curID = tank.gun.id.ToString();
                break;
            case 1:
                equipName = Common.Localized("炮塔");
                curID = tank.turret.id.ToString();
                break;
            case 2:
                equipName = Common.Localized("引擎");
                curID = tank.engine.id.ToString();
                break;
            case 3:
                equipName = Common.Localized("履带");
                curID = tank.track.id.ToString();
                break;
            case 4:
                equipName = Common.Localized("通信");
                curID = tank.radio.id.ToString();
                break;
        }

        map.Get("name").GetComponent<UILabel>().text = equipName;

        //找到下一等级的武器名称和开发值
        int idCur = 0;
        // Linear search for the current component id; if none matches, idCur ends equal to
        // ids.Length.
        for (; idCur < ids.Length; idCur++)
        {
            if (curID == ids[idCur])
                break;
        }
        var labelDev = map.Get("dev").GetComponent<UILabel>();
        labelDev.text = string.Empty;
        // A next tier exists only when the current id was found and is not the last entry.
        if (idCur < ids.Length - 1)
        {
            uint id = uint.Parse(ids[idCur + 1]);
            int exp = 0;
            int coin = 0;
            switch (idx)
            {
                case 0: exp = (int)Table.TankComponentGun.Get(id).Dev; coin = (int)Table.TankComponentGun.Get(id).Price; break;
                case 1: exp = (int)Table.TankComponentTurret.Get(id).Dev; coin = (int)Table.TankComponentTurret.Get(id).Price; break;
                case 2: exp = (int)Table.TankComponentEngine.Get(id).Dev; coin = (int)Table.TankComponentEngine.Get(id).Price; break;
                case 3: exp = (int)Table.TankComponentTrack.Get(id).Dev; coin = (int)Table.TankComponentTrack.Get(id).Price; break;
                case 4: exp = (int)Table.TankComponentRadio.Get(id).Dev; coin = (int)Table.TankComponentRadio.Get(id).Price; break;
            }

            int remain = curExp - exp;
            int remainCoin = (int)Player.instance.coinNew - coin;
            // The test is strictly positive, so unlike RefreshNextTanks a remainder of exactly
            // zero shows 0 in red. For example, curExp 500 with Dev 300 gives 200 and the green
            // upgrade label, while Dev 700 gives -200 in red.
            if (remain > 0)
            {
                canUpgradeEquip = true;
                // Applies only to the first-tier gun or turret, and only when the next part is not
                // owned and coins exceed its price. These states are only ever set to true here.
                if (idCur == 0 && idx == 0)
                {
                    if (Player.instance.FindGun((int)id) == null && remainCoin > 0)
                    {
                        Debug.LogFormat("idx {0} next {1} gun {2} ", idx, id, Player.instance.FindGun((int)id));
                        tank.SetState(PlayerTank.State.enoughExpForGun, true && !tank.isInBattle());
                        Player.instance.SetState(Player.State.enoughMoneyForGun, true);
                    }
                }
                if (idCur == 0 && idx == 1)
                {
                    if (Player.instance.FindTurret((int)id) == null && remainCoin > 0)
                    {
                        Debug.LogFormat("idx {0} next {1} turrent {2} ", idx, id, Player.instance.FindTurret((int)id));
                        tank.SetState(PlayerTank.State.enoughExpForTurret, true);
                        Player.instance.SetState(Player.State.enoughMoneyForTurret, true);
                    }
                }
                tank.SetState(PlayerTank.State.canUpgrade, true);
                labelDev.text = Common.Localized("升级");
                labelDev.color = UnityEngine.Color.green;
            }
            else
            {
                labelDev.text = remain.ToString();
                labelDev.color = UnityEngine.Color.red;
            }
        }

        // Counts tiers reached. With 5 ids and the current one at position 1, it shows 2/5 and a
        // fill of 0.4; an id that was not found shows 6/5.
        float per = ((float)idCur + 1) / (float)ids.Length;
        map.Get("progress").GetComponent<UISprite>().fillAmount = per;
        map.Get("progressLabel").GetComponent<UILabel>().text = string.Format("{0}/{1}", 
            idCur + 1, ids.Length);
    }
}
