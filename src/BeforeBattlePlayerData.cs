/*
 * Holds the player's level and experience from before a battle, and SetData overwrites both
 * values.
 */
using System;
using UnityEngine;

/// <summary>
/// 进入战斗前的数据
/// </summary>
public class BeforeBattlePlayerData
{
    public UInt32 level;
    public UInt32 exp;

    public void SetData(UInt32 level, UInt32 exp)
    {
        this.level = level;
        this.exp = exp;
    }
}
