/*
 * Keeps the player's cached tank data in step with server messages about full tank lists,
 * single-tank updates and new components. OnRegister hooks three static Proto response delegates
 * and a TankResearchBuy listener, and OnUnRegister detaches the same four, so the two are meant to
 * be called in pairs. A full list replaces the cache. A single update either patches a known tank
 * and its per-tank item settings or adds a new tank. Component messages append to per-slot lists,
 * and each path announces its change through the EventManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using Message;
using Struct;
using DataWrapper;
using DortaLix;


     

public class UserTankListHandle : NetInterface
{    
    public UserTankListHandle()
    {
       
    }


    public void OnRegister()
    {        
        // Each call adds another subscription to these multicast delegates, so every OnRegister
        // needs a matching OnUnRegister or each message is handled more than once.
        Message.Proto.delegate_TankDetailInfoListRsp += new Proto.Delegate_TankDetailInfoListRsp(OnRecvTankDetail);
        Message.Proto.delegate_TankInfoUpdateRsp += new Proto.Delegate_TankInfoUpdateRsp(OnRecvTankInfoUpdate);
        Message.Proto.delegate_TankComponentInfoUpdateRsp += new Message.Proto.Delegate_TankComponentInfoUpdateRsp(OnRecvTankComponentInfoUpdate);
        // The new-tank branch of OnRecvTankInfoUpdate fires TankResearchBuy, so that path also
        // reaches OnGetTank and shows the acquisition tip.
        Singleton<EventManager>.Instance.Reg(GameEventType.TankResearchBuy, OnGetTank);
    }

    public static void OnGetTank(GameEventType e,object[] args)
    {
        // The as cast yields null when the first argument is not a PlayerTank, and that null is
        // passed on to UITip unchanged; an empty args array throws instead.
        UITip.ShowTankGet(args[0] as DataWrapper.PlayerTank);
    }

    void OnRecvTankComponentInfoUpdate(TankComponentInfoUpdateRsp p)
    {
        // Component updates that arrive before a player exists are dropped.
        if (Player.instance == null)
            return;
        foreach(ComponentInfo cp in p.components)
        {
            // The wire position is cast straight to EquipType; a value that matches none of the
            // six cases is skipped, with no list change and no event.
            DataWrapper.EquipType ett = (DataWrapper.EquipType)cp.pos;
            switch(ett)
            {
                case EquipType.Gun:
                    // Each case appends the info to that slot's list before firing
                    // TankComponentDev with the slot type and component id, so listeners see the
                    // list already updated.
                    Player.instance.tankInfos.GunIDS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;

                case EquipType.Turret:
                    Player.instance.tankInfos.TurretS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;
                case EquipType.Radio:
                    Player.instance.tankInfos.RadioIDS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;
                case EquipType.Engine:
                    Player.instance.tankInfos.EngineIDS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;
                case EquipType.Track:
                    Player.instance.tankInfos.TrackIDS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;
                case EquipType.Body:
                    Player.instance.tankInfos.BodyIDS.Add(cp.info);
                    Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, new object[] { ett, cp.info.id });
                    break;
            }
           
        }
    }

    public void OnUnRegister()
    {
        Message.Proto.delegate_TankDetailInfoListRsp -= new Proto.Delegate_TankDetailInfoListRsp(OnRecvTankDetail);
        Message.Proto.delegate_TankInfoUpdateRsp -= new Proto.Delegate_TankInfoUpdateRsp(OnRecvTankInfoUpdate);
        Message.Proto.delegate_TankComponentInfoUpdateRsp -= new Message.Proto.Delegate_TankComponentInfoUpdateRsp(OnRecvTankComponentInfoUpdate);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankResearchBuy, OnGetTank);
    }

    void OnRecvTankInfoUpdate(TankInfoUpdateRsp p)
    {
        // Only the tank list is tested here, so Player.instance must already be set.
        if (DataWrapper.Player.instance.tankInfos == null)
            return;        
        
        // Records whether the id matched a known tank, which picks the patch branch or the add
        // branch below.
        bool isn = false;        

        foreach(TankInfo ti in DataWrapper.Player.instance.tankInfos.Tanks)
        {
            if (ti.id == p.tank.id)
            {
                // Fields are copied onto the existing TankInfo object rather than replacing the
                // list entry, so any other holder of that object sees the new values.
                ti.pilotExp = p.tank.pilotExp;
                ti.BattleTimes = p.tank.BattleTimes;
                ti.BodyID = p.tank.BodyID;
                ti.DamageRate = p.tank.DamageRate;
                ti.DevExp = p.tank.DevExp;
                ti.EngineID = p.tank.EngineID;
                ti.GunID = p.tank.GunID;
                ti.Mileage = p.tank.Mileage;
                ti.RadioID = p.tank.RadioID;
                ti.State = p.tank.State;
                ti.TrackID = p.tank.TrackID;
                ti.TurretID = p.tank.TurretID;
                ti.material = p.tank.material;
                ti.materialAutoBuy = p.tank.materialAutoBuy;
                ti.bullet = p.tank.bullet;
                ti.bulletAutoBuy = p.tank.bulletAutoBuy;
                ti.supplyItem = p.tank.supplyItem;
                ti.supplyItemAutoBuy = p.tank.supplyItemAutoBuy;
                ti.expRate = p.tank.expRate;
                ti.coinRate = p.tank.coinRate;
                ti.coating = p.tank.coating;
                ti.coatingAutoBuy = p.tank.coatingAutoBuy;
                ti.equips = p.tank.equips;
                ti.equip = p.tank.equip;
                ti.strengthenGain = p.tank.strengthenGain;
                ti.isSell = p.tank.isSell;

                //更新弹药设置
                TankItemInfo ttinfo = new TankItemInfo();
                // Each of the four blocks builds a fresh TankItemInfo from the tank's autoBuy flag
                // and item counts, then overwrites or inserts it under the tank id, so an id
                // missing from a dictionary is added rather than raising a key error.
                ttinfo.autoBuy = p.tank.bulletAutoBuy;
                ttinfo.nums.AddRange(p.tank.bullet);
                if (DataWrapper.Player.instance.bulletSetting.infos.ContainsKey(p.tank.id))
                {
                    DataWrapper.Player.instance.bulletSetting.infos[p.tank.id] = ttinfo;
                }
                else
                {
                    DataWrapper.Player.instance.bulletSetting.infos.Add(p.tank.id, ttinfo);
                }

                //更新战损品设置
                TankItemInfo costitem = new TankItemInfo();
                costitem.autoBuy = p.tank.materialAutoBuy;
                costitem.nums.AddRange(p.tank.material);
                if (DataWrapper.Player.instance.battleItems.costItems.ContainsKey(p.tank.id))
                {
                    DataWrapper.Player.instance.battleItems.costItems[p.tank.id] = costitem;
                }
                else
                {
                    DataWrapper.Player.instance.battleItems.costItems.Add(p.tank.id, costitem);
                }

                //更新战场耗材
                TankItemInfo battleitem = new TankItemInfo();
                battleitem.autoBuy = p.tank.supplyItemAutoBuy;
                battleitem.nums.AddRange(p.tank.supplyItem);
                if (DataWrapper.Player.instance.battleItems.battleItems.ContainsKey(p.tank.id))
                {
                    DataWrapper.Player.instance.battleItems.battleItems[p.tank.id] = battleitem;
                }
                else
                {
                    DataWrapper.Player.instance.battleItems.battleItems.Add(p.tank.id, battleitem);
                }

                //更新迷彩
                TankItemInfo coatingitem = new TankItemInfo();
                coatingitem.autoBuy = p.tank.coatingAutoBuy;
                coatingitem.nums.AddRange(p.tank.coating);
                if (DataWrapper.Player.instance.battleItems.coatingItems.ContainsKey(p.tank.id))
                {
                    DataWrapper.Player.instance.battleItems.coatingItems[p.tank.id] = coatingitem;
                }
                else
                {
                    DataWrapper.Player.instance.battleItems.coatingItems.Add(p.tank.id, coatingitem);
                }

                // The break stops after the first match, so only one tank with a given id is
                // patched.
                isn = true;
                break;
            }
        }


        if (!isn)
        {
            // The new tank goes into both the raw list and, through AddTank, the player's tank
            // set; AddTank runs first so the FindTank lookup happens after the tank is stored.
            DataWrapper.Player.instance.tankInfos.Tanks.Add(p.tank);            
            DataWrapper.Player.instance.AddTank(p.tank);
            PlayerTank pt = DataWrapper.Player.instance.FindTank(p.tank.id);
            // Events fire in this order: TankResearchBuy, which OnGetTank turns into a tip, then
            // the full tank list, then the single-tank update. The four item-setting dictionaries
            // are not filled in this branch.
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TankResearchBuy,pt);
            TankStateMessage tt = new TankStateMessage();
            tt.tanks = DataWrapper.Player.instance.tanks;
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TankListUpdateRsp,
                tt);
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TankInfoUpdateRsp,
                    pt);
        }
        else
        {
            // For example, an update for tank 5 already in the list patches it, refreshes the four
            // settings keyed by 5, and fires TankInfoUpdateRsp with FindTank(5).
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TankInfoUpdateRsp,
                    Player.instance.FindTank(p.tank.id));
        }

    }

    void OnRecvTankDetail(TankDetailInfoListRsp p)
    {
        // A full list replaces the cached response object outright and is handed to SetTank; no
        // event is fired here.
        DataWrapper.Player.instance.tankInfos = p;
        DataWrapper.Player.instance.SetTank(p);
    }

}
