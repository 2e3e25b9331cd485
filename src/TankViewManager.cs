using System.Collections.Generic;

/// <summary>
/// What one tank sees, from the battle server's spotting reports.
/// lightList: the players this tank's own report names (the tanks it spots, itself and the allies
/// it is in radio contact with); sharedLightList: what those allies spot, passed on by radio;
/// finalLightList: both together; canSeeList: the other players of the final list, rebuilt every
/// frame.
/// For the local player's tank, Update also shows the tanks it sees and hides the enemies it does
/// not (allies always stay shown), on the battlefield and on the minimap.
/// </summary>
public class TankViewManager
{
    public List<BattlePlayer> canSeeList = new List<BattlePlayer>();
    public List<BattlePlayer> lightList = new List<BattlePlayer>();
    public List<BattlePlayer> sharedLightList = new List<BattlePlayer>();
    public List<BattlePlayer> finalLightList = new List<BattlePlayer>();

    protected TankBase tank;
    // Whether each player is shown on the minimap, as last set here.
    protected Dictionary<BattlePlayer, bool> onMiniMap = new Dictionary<BattlePlayer, bool>();

    public TankViewManager(TankBase tb)
    {
        tank = tb;
    }

    /// <summary>
    /// Adds a player seen without a report (an ally at the start of the battle).
    /// </summary>
    public void AddLight(BattlePlayer p)
    {
        if (p == null)
        {
            return;
        }
        if (!lightList.Contains(p))
        {
            lightList.Add(p);
        }
        if (!finalLightList.Contains(p))
        {
            finalLightList.Add(p);
        }
    }

    /// <summary>
    /// Replaces the own list with the players of the given ids; ids of no player are left out.
    /// </summary>
    public void UpdateLightList(List<int> ids)
    {
        lightList.Clear();
        for (int i = 0; i < ids.Count; i++)
        {
            BattlePlayer p;
            if (BattlePlayerManager.players.TryGetValue((uint)ids[i], out p) && !lightList.Contains(p))
            {
                lightList.Add(p);
            }
        }
    }

    /// <summary>
    /// Adds a player an ally spots to the shared list.
    /// </summary>
    public void UpdateShareList(BattlePlayer p)
    {
        if (p != null && !sharedLightList.Contains(p))
        {
            sharedLightList.Add(p);
        }
    }

    /// <summary>
    /// Rebuilds the final list from the own and the shared list.
    /// </summary>
    public void UpdateFinalLightList()
    {
        finalLightList.Clear();
        for (int i = 0; i < lightList.Count; i++)
        {
            finalLightList.Add(lightList[i]);
        }
        for (int i = 0; i < sharedLightList.Count; i++)
        {
            if (!finalLightList.Contains(sharedLightList[i]))
            {
                finalLightList.Add(sharedLightList[i]);
            }
        }
    }

    public void Update()
    {
        canSeeList.Clear();
        for (int i = 0; i < finalLightList.Count; i++)
        {
            BattlePlayer p = finalLightList[i];
            if (p != null && p.playerTank != tank && p.playerTank != null)
            {
                canSeeList.Add(p);
            }
        }
        if (tank.isPlayer)
        {
            UpdateShown();
        }
    }

    /// <summary>
    /// Shows or hides the other living tanks as the local player sees them, each only when its state
    /// differs. Dead tanks are left as they are (their wrecks play out on their own).
    /// </summary>
    protected void UpdateShown()
    {
        string group = tank.GetGroup();
        foreach (BattlePlayer p in BattlePlayerManager.players.Values)
        {
            TankBase other = p.playerTank;
            if (other == null || other == tank || !other.IsAlive())
            {
                continue;
            }
            bool show = other.GetGroup() == group || finalLightList.Contains(p);
            if (other.IsInSight() != show)
            {
                other.SetRenderable(show);
            }
            bool was;
            if (MiniMap.instance != null && (!onMiniMap.TryGetValue(p, out was) || was != show))
            {
                onMiniMap[p] = show;
                MiniMap.instance.ShowPlayer(p.id, show);
            }
        }
    }
}
