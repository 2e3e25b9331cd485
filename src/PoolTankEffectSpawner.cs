/*
 * Spawns a tank's standard visual effect for an event. It looks up the TankNormalEffect row for
 * the tank's class, then the Effect row for the event. The three rows are read once, on the first
 * call, and kept in static fields. The spawn itself is handed to
 * PoolObjectManager.SpawnEffectAsync on SystemLoader's coroutine runner, so it happens on a later
 * frame and only if the position is visible.
 */
using UnityEngine;

public class PoolTankEffectSpawner
{
    static Table.TankNormalEffect loghtEffect;
    static Table.TankNormalEffect midEffect;
    static Table.TankNormalEffect heavyEffect;
    static bool inited = false;
    static void Init()
    {
        loghtEffect = Table.TankNormalEffect.Get("1");
        midEffect = Table.TankNormalEffect.Get("2");
        heavyEffect = Table.TankNormalEffect.Get("3");
        inited = true;
    }

    public static void SpawnEffect(TankBase tb ,TankEffectType type , Vector3 pos,Quaternion rot)
    {
        if (!inited)
        {
            Init();
        }
        Table.Effect effect = null;
        Table.TankNormalEffect tne = null;
        // tb.data.Type 1, 2 or 3 selects the row cached from key "1", "2" or "3".
        switch (tb.data.Type)
        {
            case 1:
                tne = loghtEffect;
                break;
            case 2:
                tne = midEffect;
                break;
            case 3:
                tne = heavyEffect;
                break;
        }
        // Each event type reads a different column of the row, which gives the Effect id.
        switch (type)
        {
            case TankEffectType.attack:
                {
                    effect = Table.Effect.Get(tne.Fire);
                }
                
                break;
            case TankEffectType.attackSmoke:
                {
                    effect = Table.Effect.Get(tne.YanWu);
                }
                break;
            case TankEffectType.hit:
                {
                    effect = Table.Effect.Get(tne.BaoZha);
                }
                break;
            case TankEffectType.miss:
                {
                    effect = Table.Effect.Get(tne.TankMiss);
                }
                break;
            case TankEffectType.dead:
                {
                    effect = Table.Effect.Get(tne.SiWang);
                }
                break;
            case TankEffectType.hitGround:
                {
                    effect = Table.Effect.Get(tne.DiQiang);
                }
                break;
        }
        string name = effect.EffectName;
        // A pool created here gets preCount 1 and max 50. effect.Time divided by 1000 is the
        // despawn delay, so 1500 becomes 1.5 s; no callback is passed.
        SystemLoader.Instance.StartCoroutine(PoolObjectManager.SpawnEffectAsync(name, pos, rot, 1, 50, null, ((float)(effect.Time)) / 1000, false));
    }
}
