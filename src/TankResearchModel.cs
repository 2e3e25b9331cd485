/*
 * Answers questions about the tank research tree from the TankTree table and the set of unlocked
 * tank ids. A tank can be researched when it is locked, its prerequisite tank is unlocked (a
 * FrontTankID of 0 means there is none), and the player's global experience plus the
 * prerequisite's DevExp covers its ExpCost.
 */
using DataWrapper;
using System;
using System.Security.Cryptography;
using Table;
using UnityEngine;
using Message;

public class TankResearchModel
{






    public TankResearchModel()
    {

    }


    /// <summary>
    /// Returns true as soon as any tree entry meets all three conditions.
    /// </summary>
    public bool isExsitResearchTank()
    {
        foreach (var q in Table.TankTree.datas)
        {
            Table.TankTree tree = q.Value;
            if (isUnLock(tree) == false)
            {
                if (IsFrontTankFinish(tree))
                {

                    if (isEnoughExp(tree))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    public bool isUnLock(Table.TankTree tree)
    {
        return isUnLock(tree.TankID);
    }

    public bool isUnLock(uint tankid)
    {
        return UnLockTankHandler.unLockTankID.Contains(tankid);
    }

    public bool IsFrontTankFinish(Table.TankTree tankTree)
    {
        if (tankTree.FrontTankID == 0) { return true; }
        return isUnLock(tankTree.FrontTankID);

    }

    public PlayerTank GetFrontTank(Table.TankTree tankTree)
    {
        var tankid = (int)tankTree.FrontTankID;
        if (tankid != 0)
        {
            return DataWrapper.Player.instance.FindTank(tankid);
        }
        return null;
    }

    /// <summary>
    /// Example: global experience 300 plus a prerequisite DevExp of 200 against an ExpCost of 500
    /// passes, because equality counts as enough. If the player does not own the prerequisite tank,
    /// only global experience counts.
    /// </summary>
    public bool isEnoughExp(Table.TankTree tankTree)
    {

        var vs = 0;
        var frontTank = GetFrontTank(tankTree);
        if (frontTank != null)
        {
            vs = frontTank.detail.DevExp;
        }
        if ((DataWrapper.Player.instance.globalexp + vs) < tankTree.ExpCost)
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// Linear scan that returns the first entry for the tank, or null.
    /// </summary>
    public TankTree FindDataByTankID(uint tankid)
    {
        foreach (var q in Table.TankTree.datas)
        {
            if (q.Value.TankID == tankid)
            {
                return q.Value;
            }
        }
        return null;
    }
}
