/*
 * Subscribes and unsubscribes the PlayerDead and Hit game events on the shared EventManager, using
 * static handlers. Reg and UnReg pass the same method groups, so callers pair them to avoid
 * leaving stale handlers registered.
 */
using UnityEngine;
using DortaLix;

public class BattleEvent
{
    public static void Reg()
    {
        EventManager.Instance.Reg(GameEventType.PlayerDead, PlayerDeadEvent.OnDead);
        EventManager.Instance.Reg(GameEventType.Hit, PlayerDeadEvent.OnHit);
    }

    public static void UnReg()
    {
        EventManager.Instance.UnReg(GameEventType.PlayerDead, PlayerDeadEvent.OnDead);
        EventManager.Instance.UnReg(GameEventType.Hit, PlayerDeadEvent.OnHit);
    }
}

public class PlayerDeadEvent
{
    static internal void OnDead(GameEventType e, params object[] args)
    {
        // PlayerDead expects a boxed int as its first argument; any other type throws on the
        // unboxing cast.
        int playerId = (int)args[0];
    }

    static internal void OnHit(GameEventType e, params object[] args)
    {
        // Hit expects two boxed uints in this order: the enemy id, then the tank's own id.
        uint enemyId = (uint)args[0];
        uint selfId = (uint)args[1];
    }
}
