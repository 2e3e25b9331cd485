/*
 * Keeps the static registry of battle participants: a dictionary by user id, plus team lists split
 * into group 0 and every other group. CreatePlayer finds the server's pro record for a room entry
 * and chooses which tank factory to call. It then applies the coating and wraps the tank in a
 * BattlePlayer before registering it. Reset clears all three collections. Destroy and RemovePlayer
 * touch only the dictionary, so the team lists can still hold players that were removed from it.
 */
using System.Collections.Generic;
using UnityEngine;
using Table;

public class BattlePlayerManager
{
    public static Dictionary<uint, BattlePlayer> players = new Dictionary<uint, BattlePlayer>();
    public static string playerGroup = string.Empty;

    public static List<BattlePlayer> team1Players = new List<BattlePlayer>();
    public static List<BattlePlayer> team2Players = new List<BattlePlayer>();

    /// <summary>
    /// Index 0 selects team1Players; any other value selects team2Players.
    /// </summary>
    public static int GetTeamPlayerNum(int i)
    {
        if (i == 0)
        {
            return team1Players.Count;
        }
        else
        {
            return team2Players.Count;
        }
    }

    public static int GetTeamPlayerAliveNum(int team)
    {
        int i = 0;
        // Only team 1 selects team2Players; every other value counts team1Players.
        List<BattlePlayer> t = team1Players;
        if (team == 1)
        {
            t = team2Players;
        }

        for (int k = 0; k < t.Count; k++)
        {
            // Entries with a null tank, or a tank that reports not alive, are not counted.
            if (t[k].playerTank != null && t[k].playerTank.IsAlive())
            {
                i += 1;
            }
        }

        return i;
    }

    public static List<BattlePlayer> GetTeamPlayers(int i)
    {
        if (i == 0)
        {
            return team1Players;
        }
        else
        {
            return team2Players;
        }
    }

    public static void Reset()
    {
        players.Clear();
        team1Players.Clear();
        team2Players.Clear();
    }

    public static TankBase CreatePlayer(Struct.BattleRoomPlayerInfo basic)
    {
        Struct.BattleRoomPlayerPro pro = null;
        TankBase player = null;


        // A linear search that resets pro to null on each miss, so it ends null when no uid
        // matches.
        for (int i = 0; i < BattleServerInfoHandle.battleInfos.playerInfos.Count; i++)
        {
            pro = BattleServerInfoHandle.battleInfos.playerInfos[i];
            if (pro.uid == basic.userid)
            {
                break;
            }
            pro = null;
        }

        // Without a pro record the tank is built as a remote player. With a record, the entry
        // equal to BattleServerInfoHandle.self becomes the local player and its group is saved in
        // playerGroup. Every other entry with a record becomes an AI tank.
        if (pro == null)
        {
            player = TankFactory.CreatePVPOtherPlayer((uint)basic.tankID, (uint)basic.userid, false, false);
        }
        else if (basic == BattleServerInfoHandle.self)
        {
            player = TankFactory.CreatePVPPlayer((uint)basic.tankID, (uint)basic.userid);
            playerGroup = basic.group.ToString();
        }
        else
        {
            
            // Spawned at the origin; the BattlePlayer constructor below moves it to the server
            // position.
            player = TankFactory.CreatePVPAI((uint)basic.tankID, (uint)basic.userid, Vector3.zero);
        }
        if (player != null)
        {
            TankFactory.ApplyCoating(player.gameObject, (ushort)basic.CoatingID, player.isPlayer);
            if (basic.DecorateID.Count > 0)
            {
            }
            if (player != null)
            {
                BattlePlayer bp = new BattlePlayer(player, basic, pro);
                // Dictionary.Add throws if the same userid is created twice without a Reset in
                // between.
                players.Add((uint)basic.userid, bp);
                if (basic.group == 0)
                {
                    team1Players.Add(bp);
                }
                else
                {
                    team2Players.Add(bp);
                }
            }
        }

        return player;
    }

    public static void Destroy()
    {
        // Clears only the id map; the team lists keep their entries until Reset.
        players.Clear();
    }

    public static bool HasPlayer(uint id)
    {
        if (players.ContainsKey(id))
        {
            return true;
        }

        return false;
    }

    public static BattlePlayer GetPlayer(uint id)
    {
        if (HasPlayer(id) == true)
        {
            return players[id];
        }

        Debug.LogError("找不到id=" + id + " 的玩家");
        return null;
    }

    /// <summary>
    /// A linear scan by reference that returns null quietly, unlike GetPlayer(uint), which logs an
    /// error.
    /// </summary>
    public static BattlePlayer GetPlayer(TankBase tank)
    {
        foreach (BattlePlayer p in players.Values)
        {
            if (p.playerTank == tank)
            {
                return p;
            }
        }

        return null;
    }

    public static void RemovePlayer(uint id)
    {
        // Goes through GetPlayer, so an unknown id logs an error and then does nothing.
        BattlePlayer p = GetPlayer(id);
        if (p != null)
        {
            if (MiniMap.instance != null && p.playerTank != null && p.playerTank.transform != null && MiniMap.instance.playerList.Count > 0)
            {
                MiniMap.instance.RemoveTank(p.playerTank);
            }

            if (p.playerTank != null)
            {
                p.playerTank.DestroyUI();
                SceneObjectList.RemoveTank(p.playerTank, 0);
            }
            
            // The entry stays in team1Players or team2Players after this.
            players.Remove(id);
        }
    }
}
