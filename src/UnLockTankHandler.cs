using System.Collections.Generic;
using Message;

/// <summary>
/// The tanks the player has unlocked in the research tree (TankDevListRsp, the whole list each
/// time, at login and after each unlock) and the unlock or buy request.
/// </summary>
public class UnLockTankHandler : NetInterface
{
    public static List<uint> unLockTankID = new List<uint>();

    public void OnRegister()
    {
        Proto.delegate_TankDevListRsp += OnDevList;
    }

    public void OnUnRegister()
    {
        Proto.delegate_TankDevListRsp -= OnDevList;
    }

    void OnDevList(TankDevListRsp p)
    {
        unLockTankID.Clear();
        foreach (int id in p.info)
        {
            unLockTankID.Add((uint)id);
        }
    }

    /// <summary>
    /// type is TankResearch.BUY_TYPE: 1 unlock, 2 buy.
    /// </summary>
    public static void SendUnLockTankReq(uint type, uint id)
    {
        TankUnlockReq req = new TankUnlockReq();
        req.type = (byte)type;
        req.tankID = (int)id;
        Common.SendNewProto(req);
    }
}
