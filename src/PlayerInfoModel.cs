/*
 * PlayerInfoModel keeps the latest record response and totals derived from its per-tank entries.
 * PlayerInfoNetHandle receives that response, stores it on the player's model, runs GenInfo,
 * copies the entries into the tank list, updates medals and then fires OnRecvPlayerRecordInfo.
 */
using UnityEngine;
using Message;
using System.Collections.Generic;
using Struct;
using DortaLix;

public class PlayerInfoModel
{
	/// <summary>
	/// GenInfo reads player.info, so this must be set before GenInfo runs.
	/// </summary>
	public PlayerRecordInfoRsp player;
	//战斗总场次
	public int fightTimes;
	//坦克总经验
	public int totalExp;
	//命中总次数
	public int hitTimes;
	//总流光
	public int totalLight;
	//流光最高纪录
	public int maxExp;
	//最大摧毁坦克纪录
	public int maxDestroy;
	//战斗胜利
	public int fightWin;
	//战斗失败
	public int fightFail;
	//生存率
	public int survive;
	//总伤害
	public int totalDamage;
    public int totalDestroy;
	//开火次数
	public int fireTimes;
        public List<TankRecordInfo> tank = new List<TankRecordInfo>();

        /// <summary>
        /// Resets every total first so repeated calls do not accumulate. Counters, including
        /// survive, are summed over all entries, while maxExp and maxDestroy keep the largest value
        /// seen. With no entries, all totals stay 0.
        /// </summary>
        public void GenInfo()
        {
            fightTimes = 0;
            fireTimes = 0;
            totalExp = 0;
            hitTimes = 0;
            totalLight = 0;
            maxExp = 0;
            maxDestroy = 0;
            fightWin = 0;
            fightFail = 0;
            survive = 0;
            totalDamage = 0;
            totalDestroy = 0;

            foreach (var item in player.info)
            {
                fightTimes += item.fightTimes;
                totalExp += item.totalExp;
                totalDamage += item.totalDamage;
                totalDestroy += item.totalDestroy;
                hitTimes += item.hitTimes;
                totalLight += item.totalLight;
                if (item.maxExp > maxExp)
                {
                    maxExp = item.maxExp;
                }
                if (item.maxDestroy > maxDestroy)
                {
                    maxDestroy = item.maxDestroy;
                }
                fightWin += item.fightWin;
                fightFail += item.fightFail;
                survive += item.survive;
                fireTimes += item.fireTimes;
            }
        }
}
public class PlayerInfoNetHandle : NetInterface
{
    public void OnRegister()
    {
        Message.Proto.delegate_PlayerRecordInfoRsp += OnRecvPlayerRecordInfo;
    }
    private void OnRecvPlayerRecordInfo(PlayerRecordInfoRsp p)
    {
        // Assigned before GenInfo, which reads it.
        DataWrapper.Player.instance.playerInfo.player = p;
        DataWrapper.Player.instance.playerInfo.GenInfo();
        // Cleared before copying so the list holds only this response's entries.
        DataWrapper.Player.instance.playerInfo.tank.Clear();
        foreach (var item in p.info)
        {
            DataWrapper.Player.instance.playerInfo.tank.Add(item);
        }
        PlayerMedal.UpdateAllTankMadels(p.info);
        // Fired last, so listeners see the new totals, tank list and medals.
        Singleton<EventManager>.Instance.FireEvent(GameEventType.OnRecvPlayerRecordInfo);
    }
    public void OnUnRegister()
    {
        Message.Proto.delegate_PlayerRecordInfoRsp -= OnRecvPlayerRecordInfo;
    }
}
