using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Requests a tank sends to the battle server during the battle (channel 254). The local player
/// sends as aiID 0, a tank this client runs for the server (an AI) under its own id.
/// </summary>
public static class UpBattle
{
    /// <summary>
    /// Asks the server to fire owner's gun from its fire position in the direction its turret was
    /// given (TankBase.Fire sets it from the fire control). In the first battle guide there is no
    /// server: the shot is handed to the guide (GameEventType.Guide_Fire with the shooter's id),
    /// which plays it.
    /// </summary>
    public static void SendFireRequest(TankBase owner)
    {
        if (SysEnv.firstBattleGuide)
        {
            DortaLix.EventManager.Instance.FireEvent(GameEventType.Guide_Fire, owner.GetPlayerID());
            return;
        }
        Message.PlayerFireReq req = new Message.PlayerFireReq();
        req.instanceID = (int)BattleServerInfoHandle.instanceID;
        req.aiID = owner.isPlayer ? 0 : (int)owner.GetPlayerID();
        Vector3 dir = owner.turret.GetFireDir();
        req.dirX = Common.PVP_ConvertInt(dir.x);
        req.dirY = Common.PVP_ConvertInt(dir.y);
        req.dirZ = Common.PVP_ConvertInt(dir.z);
        Vector3 pos = owner.GetAttackTransform().position;
        req.x = Common.PVP_ConvertInt(pos.x);
        req.y = Common.PVP_ConvertInt(pos.y);
        req.z = Common.PVP_ConvertInt(pos.z);
        req.timestamp = (int)Common.GetClientTimetamp();
        Common.SendNewProto(req, true, false, 254u);
    }

    /// <summary>
    /// Reports what tank uid sees of the enemy tanks (0 for the local player). The entries are
    /// copied, since the caller reuses its list and entries for the next round. Nothing is sent in
    /// the first battle guide, which has no server.
    /// </summary>
    public static void SendTestLight(int uid, List<Struct.ClientLightTankInfo> infos)
    {
        if (SysEnv.firstBattleGuide)
        {
            return;
        }
        Message.BattleLightTankReq req = new Message.BattleLightTankReq();
        req.instanceID = (int)BattleServerInfoHandle.instanceID;
        req.aiID = uid;
        for (int i = 0; i < infos.Count; i++)
        {
            Struct.ClientLightTankInfo info = new Struct.ClientLightTankInfo();
            info.uid = infos[i].uid;
            info.hideObject = infos[i].hideObject;
            req.light.Add(info);
        }
        Common.SendNewProto(req, true, false, 254u);
    }
}
