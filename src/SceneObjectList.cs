using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every object of the running battle by its id: the tanks (player uid) and the scene blocks the
/// server adds and removes (block id). tanks is the list of tanks in the battle, read by the AI and
/// the HUD. Each team ("0" or "1") keeps its count of dead tanks. ClearAll empties it all when the
/// level goes.
/// </summary>
public static class SceneObjectList
{
    /// <summary>
    /// One side of the battle and how many of its tanks are dead right now.
    /// </summary>
    public class Team
    {
        public string group;
        public int deadCount;

        public Team(string group)
        {
            this.group = group;
        }

        public void OnDead()
        {
            deadCount++;
        }

        public void OnRevive()
        {
            if (deadCount > 0)
            {
                deadCount--;
            }
        }
    }

    public static List<TankBase> tanks = new List<TankBase>();

    private static Dictionary<uint, IObject> objects = new Dictionary<uint, IObject>();
    private static Dictionary<string, Team> teams = new Dictionary<string, Team>();

    /// <summary>
    /// Keeps obj under its id (a later object with the same id takes the place); a tank also joins
    /// tanks.
    /// </summary>
    public static void AddObject(IObject obj)
    {
        if (obj == null)
        {
            return;
        }
        objects[obj.GetPlayerID()] = obj;
        TankBase tank = obj as TankBase;
        if (tank != null && !tanks.Contains(tank))
        {
            tanks.Add(tank);
        }
    }

    /// <summary>
    /// Takes a tank whose player left out of the battle; its object is destroyed delay seconds
    /// later (0: at the end of this frame).
    /// </summary>
    public static void RemoveTank(TankBase tank, int delay)
    {
        if ((object)tank == null)
        {
            return;
        }
        tanks.Remove(tank);
        IObject held;
        if (objects.TryGetValue(tank.GetPlayerID(), out held) && ReferenceEquals(held, tank))
        {
            objects.Remove(tank.GetPlayerID());
        }
        if (tank != null)
        {
            Object.Destroy(tank.gameObject, delay);
        }
    }

    /// <summary>
    /// Forgets the object of this id (a tank also leaves tanks); the object itself is left alone.
    /// </summary>
    public static void RemoveObject(uint id)
    {
        IObject obj;
        if (objects.TryGetValue(id, out obj))
        {
            objects.Remove(id);
            TankBase tank = obj as TankBase;
            if ((object)tank != null)
            {
                tanks.Remove(tank);
            }
        }
    }

    /// <summary>
    /// The object of this id, or null.
    /// </summary>
    public static IObject GetObject(uint id)
    {
        IObject obj;
        objects.TryGetValue(id, out obj);
        return obj;
    }

    /// <summary>
    /// The team of this group name, made on first use.
    /// </summary>
    public static Team GetTeam(string group)
    {
        string key = group ?? string.Empty;
        Team team;
        if (!teams.TryGetValue(key, out team))
        {
            team = new Team(key);
            teams.Add(key, team);
        }
        return team;
    }

    public static void ClearAll()
    {
        tanks.Clear();
        objects.Clear();
        teams.Clear();
    }
}
