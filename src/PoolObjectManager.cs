/*
 * Spawns pooled effects and UI prefabs through PoolMaster and schedules each spawned instance to
 * be despawned after a per-name delay. When a name has no pool, one is built on demand. A pool
 * builder adds a Pool to the level's ObjectPool, loads one template, preloads it and records the
 * delay in effectPoolMap, which Spawn later reads (default 1 s). Most effect entry points first
 * test the position against the main camera with EffectCanSeen. The async variants wait frame by
 * frame for asset-bundle loading on SystemLoader's coroutine runner and report the result, or
 * null, to the callback when one is given.
 */
using hamsterbyte.PoolMaster;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolObjectManager
{
    //VFX结束以后，经过一段时间注销对象
    public static Dictionary<string, float> effectPoolMap = new Dictionary<string, float>();

    public static void Release()
    {
        effectPoolMap.Clear();
    }

    /// <summary>
    /// Despawns only the first child of where2find, if it has one. It pairs with
    /// SpawnLongTimeEffect, which adds an effect only to a parent with no children.
    /// </summary>
    public static void DespawnLongTimeEffect(Transform where2find)
    {
        if (where2find.transform.childCount > 0)
        {
            Transform tf = where2find.GetChild(0);
            if (tf)
            {
                PoolMaster.Despawn(tf.gameObject);
            }
        }
    }

    /// <summary>
    /// Returns null when the parent's position fails EffectCanSeen or the parent already has a
    /// child, so repeated calls do not stack effects. Table.Effect supplies the pool name for id.
    /// </summary>
    public static GameObject SpawnLongTimeEffect(uint id, Transform parent)
    {
        if (EffectCanSeen(parent.transform.position))
        {
            Table.Effect tE = Table.Effect.Get(id);
            string name = tE.EffectName;
            if (parent.transform.childCount == 0)
            {
                // An instance from an existing pool is parented here but gets no timed despawn, so
                // it stays until DespawnLongTimeEffect or other code returns it.
                GameObject go = PoolMaster.SpawnRandomReference(name, parent.transform.position);
                if (go != null)
                {
                    go.transform.parent = parent;
                }
                else
                {
                    // If nothing could be spawned, a missing pool is built with a 100 s delay. The
                    // retry goes through Spawn, so this instance is despawned after the delay
                    // stored for the name, which is 100 s when this call created the entry.
                    if (PoolMaster.GetPool(name) == null)
                        CreateEffectPool(LevelManagerBase.instance.poolManager, name, name, 1, 20, 100f);
                    go = SpawnEffect(name, parent.transform.position);
                    if (go != null && parent != null)
                    {
                        go.transform.parent = parent;
                    }
                }
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Spawns only at a visible position, with the timed despawn from Spawn. If the first try
    /// returns null, a missing pool is built with the default 1 s delay and one retry is made; a
    /// pool that already existed is reused unchanged.
    /// </summary>
    public static GameObject SpawnEffect(uint id, Transform parent)
    {
        if (EffectCanSeen(parent.transform.position))
        {
            Table.Effect tE = Table.Effect.Get(id);
            string name = tE.EffectName;
            GameObject go = SpawnEffect(name, parent.transform.position);
            if (go != null)
            {
                go.transform.parent = parent;
            }
            else
            {
                if (PoolMaster.GetPool(name) == null)
                    PoolObjectManager.CreateEffectPool(LevelManagerBase.instance.poolManager, name, name, 1, 20);
                go = SpawnEffect(name, parent.transform.position);
                if (go != null && parent != null)
                {
                    go.transform.parent = parent;
                }
            }
            return go;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Tests pos in the main camera's local space. A point behind the camera (z &lt; 0), more than
    /// 100 units to either side, or farther away than the far clip plane is unseen. With a far
    /// plane of 500, local (30, 10, 200) has a length of about 211 and passes, while (120, 0, 50)
    /// fails on x. With no main camera, every position is unseen.
    /// </summary>
    public static bool EffectCanSeen(Vector3 pos)
    {
        if (Camera.main != null)
        {

			Vector3 dir = Camera.main.transform.InverseTransformPoint(pos);
            if (dir.z < 0)
                return false;
            else if (Mathf.Abs(dir.x) > 100)//hard code横轴范围
                return false;
            else if (dir.magnitude > Camera.main.farClipPlane)
                return false;
            else
                return true;
        }

		return false;
    }

    /// <summary>
    /// Unlike the rotation overload below, this does no visibility check; SpawnEffect(uint,
    /// Transform) and SpawnLongTimeEffect check before calling it.
    /// </summary>
    public static GameObject SpawnEffect(string name, Vector3 pos)
    {
        return Spawn(name, pos);
    }

    public static GameObject SpawnEffect(string name, Vector3 pos, Quaternion rot)
    {
        if (EffectCanSeen(pos))
        {
            return Spawn(name, pos, rot);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Takes an instance at pos, activates it and schedules its return to the pool after the delay
    /// recorded for name, or 1 s if there is none. A null result only logs a warning, so callers
    /// must handle null.
    /// </summary>
    public static GameObject Spawn(string name, Vector3 pos)
    {
        GameObject go = PoolMaster.SpawnRandomReference(name, pos);
        if (go != null)
        {
            float destoryTime = 1f;
            if (effectPoolMap.ContainsKey(name))
            {
                destoryTime = effectPoolMap[name];
            }
            go.SetActive(true);
            PoolMaster.Despawn(go, destoryTime);
        }
        else
        {
            Debug.LogWarning("池创建错误 " + name);
        }
        return go;
    }

    public static GameObject Spawn(string name, Vector3 pos, Quaternion rot)
    {
        GameObject go = PoolMaster.SpawnRandomReference(name, pos, rot);
        if (go != null)
        {
            float destoryTime = 1f;
            if (effectPoolMap.ContainsKey(name))
            {
                destoryTime = effectPoolMap[name];
            }
            go.SetActive(true);
            PoolMaster.Despawn(go, destoryTime);
        }
        else
        {
            Debug.LogWarning("池创建错误 " + name);
        }
        return go;
    }

    //动态创建对象池
    public static Pool CreateObjectPool(ObjectPool poolManager, string poolName, string prefabPath, int preCount, int max, float destroyTime = 1f, bool hide = false)
    {
        // The template is loaded synchronously from prefabPath, renamed to poolName, kept active
        // or inactive to match hide while Preload runs, then deactivated. The delay is stored only
        // if poolName is not yet in effectPoolMap.
        Pool objPool = new Pool(poolName, preCount, true, false, hide);
        objPool.maxBuffer = max;
        poolManager.pools.Add(objPool);
        GameObject obj = Common.GenerateResource(prefabPath, ObjectState.State.Normal);
        obj.name = poolName;
        obj.SetActive(hide);
        objPool.uniquePool.Add(obj);
        poolManager.Preload(poolName, false, true);// default behavior
        if (!effectPoolMap.ContainsKey(poolName))
            effectPoolMap.Add(poolName, destroyTime);
        obj.SetActive(false);
        return objPool;
    }
    /// <summary>
    /// Effect version of CreateObjectPool: the prefab is looked up under Effect/, passed through
    /// EffectLevelManager.TuneEffect and named after prefabName, not poolName. SpawnLongTimeEffect
    /// and SpawnEffect pass the same string for both.
    /// </summary>
    public static Pool CreateEffectPool(ObjectPool poolManager, string poolName, string prefabName, int preCount, int max, float destroyTime = 1f, bool hide = false)
    {
        Pool objPool = new Pool(poolName, preCount, true, false, hide);
        objPool.maxBuffer = max;
        poolManager.pools.Add(objPool);
        string prefabPath = "Effect/" + prefabName;
        GameObject obj = Common.GenerateResource(prefabPath, ObjectState.State.Normal);
        obj = EffectLevelManager.TuneEffect(obj);
        obj.name = prefabName;
        obj.SetActive(hide);
        objPool.uniquePool.Add(obj);
        poolManager.Preload(poolName, false, true);// default behavior
        if (!effectPoolMap.ContainsKey(poolName))
            effectPoolMap.Add(poolName, destroyTime);
        obj.SetActive(false);
        return objPool;
    }

    // hide 仅在预加载阶段有效
    public static Pool CreateUIPool(ObjectPool poolManager, string poolName, string prefabPath, int preCount, int max, float destroyTime = 1f, bool hide = false)
    {
        Pool pool = new Pool(poolName, preCount, true, false, hide);
        pool.maxBuffer = max;
        poolManager.pools.Add(pool);
        GameObject go = Common.GenerateResource(prefabPath, ObjectState.State.Normal);
        go.name = poolName;
        go.SetActive(hide);
        pool.uniquePool.Add(go);
        poolManager.Preload(poolName, true, true);
        if (!effectPoolMap.ContainsKey(poolName))
            effectPoolMap.Add(poolName, destroyTime);
        go.SetActive(false);
        return pool;
    }

    /// <summary>
    /// Coroutine. After one frame it creates the UI pool if none exists, spawns one instance under
    /// the UI root and schedules its despawn. The callback then gets the instance, or null if none
    /// could be spawned. Lifetimes under 1 s are raised to 1.
    /// </summary>
    public static IEnumerator SpawnUIAsync(string prefabName, Vector3 pos, Quaternion rot, int preCount, int max, Common.AsyncABCallback callback, float destroyTime = 1f, bool hide = false)
    {
        yield return null;

        if (destroyTime < 1f)
            destroyTime = 1f;
        bool finished = false;
        GameObject ui = null;

        ObjectPool poolManager = LevelManagerBase.instance.poolManager;
        Pool pool = PoolMaster.GetPool(prefabName);
        if (pool == null)
        {
            // Pool creation runs as a separate coroutine on SystemLoader.Instance. Its callback
            // sets finished, and the loop below checks the flag once per frame. The callback also
            // fires when the load yields null, so the wait ends and the second GetPool decides
            // whether anything is spawned.
            SystemLoader.Instance.StartCoroutine(CreateUIPoolAsync(poolManager, prefabName, prefabName, preCount, max, (GameObject g) =>
                {
                    finished = true;
                }, destroyTime, hide));
            while (!finished)
            {
                yield return null;
            }
        }
        pool = PoolMaster.GetPool(prefabName);
        if (pool != null)
        {
            ui = PoolMaster.SpawnRandomReference(prefabName, pos, rot);
            if (ui != null)
            {
                // The instance is shown when hide is false, the reverse of how hide is applied to
                // the pool template during preload.
                ui.SetActive(!hide);
                Common.AddToUI(ui);
                PoolMaster.Despawn(ui, destroyTime);
            }
        }

        if (callback != null)
            callback(ui);
    }

    /// <summary>
    /// Works like SpawnUIAsync but has no 1 s minimum lifetime and no UI parenting, and it ignores
    /// hide when showing the instance. The pool is created even when pos is not visible, but an
    /// instance is spawned only if EffectCanSeen passes; otherwise the callback gets null.
    /// </summary>
    public static IEnumerator SpawnEffectAsync(string prefabName, Vector3 pos, Quaternion rot, int preCount, int max, Common.AsyncABCallback callback, float destroyTime = 1f, bool hide = false)
    {
        yield return null;

        bool finished = false;
        GameObject effect = null;
        ObjectPool poolManager = LevelManagerBase.instance.poolManager;
        Pool pool = PoolMaster.GetPool(prefabName);
        if (pool == null)
        {
            SystemLoader.Instance.StartCoroutine(CreateEffectPoolAsync(poolManager, prefabName, prefabName, preCount, max, (GameObject g) =>
                {
                    finished = true;
                }, destroyTime, hide));
            while (!finished)
            {
                yield return null;
            }
        }
        pool = PoolMaster.GetPool(prefabName);
        if (pool != null)
        {
            if (EffectCanSeen(pos))
            {
                effect = PoolMaster.SpawnRandomReference(prefabName, pos, rot);
                if (effect != null)
                {
                    effect.SetActive(true);
                    PoolMaster.Despawn(effect, destroyTime);
                }
            }
        }

        if (callback != null)
            callback(effect);
    }

    /// <summary>
    /// In AssetBundle mode the template is loaded through ResManager's bundle loader, which is
    /// polled each frame; otherwise it is loaded synchronously from resources. The pool is built
    /// only for a non-null template, but the callback is invoked either way, with the template or
    /// null.
    /// </summary>
    static IEnumerator CreateUIPoolAsync(ObjectPool poolManager, string poolName, string prefabName, int preCount, int max, Common.AsyncABCallback callback, float destroyTime = 1f, bool hide = false)
    {
        string path = prefabName;

        GameObject obj = null;
        if (ResManager.Instance.m_pattern == ResManager.Pattern.AssetBundle)
        {
            ABsManager.AsyncABLoader abloader = new ABsManager.AsyncABLoader(path);
            while (!abloader.Done())
            {
                yield return null;
            }
            obj = abloader.Generate();
        }
        else
        {
            obj = Common.GenerateResource(path, ObjectState.State.Normal);
        }

        if (obj != null)
        {
            Pool pool = new Pool(poolName, preCount, true, false, hide);
            pool.maxBuffer = max;
            poolManager.pools.Add(pool);
            obj.name = prefabName;
            obj.SetActive(hide);
            pool.uniquePool.Add(obj);
            poolManager.Preload(poolName, true, true);
            if (!effectPoolMap.ContainsKey(poolName))
                effectPoolMap.Add(poolName, destroyTime);
            obj.SetActive(false);
        }
        if (callback != null)
            callback(obj);
    }
    static IEnumerator CreateEffectPoolAsync(ObjectPool poolManager, string poolName, string prefabName, int preCount, int max, Common.AsyncABCallback callback, float destroyTime = 1f, bool hide = false)
    {
        // Same flow as CreateUIPoolAsync, with these differences: the Effect/ path prefix, a
        // non-null poolManager is also required, Preload gets false as its first argument, and
        // there is no TuneEffect step.
        string prefabPath = "Effect/" + prefabName;
        GameObject obj = null;
        if (ResManager.Instance.m_pattern == ResManager.Pattern.AssetBundle)
        {
            ABsManager.AsyncABLoader abloader = new ABsManager.AsyncABLoader(prefabPath);
            while (!abloader.Done())
            {
                yield return null;
            }
            obj = abloader.Generate();
        }
        else
        {
            obj = Common.GenerateResource(prefabPath, ObjectState.State.Normal);
        }
        if (obj != null && poolManager != null)
        {
            Pool objPool = new Pool(poolName, preCount, true, false, hide);
            objPool.maxBuffer = max;
            poolManager.pools.Add(objPool);
            obj.name = prefabName;
            obj.SetActive(hide);
            objPool.uniquePool.Add(obj);
            poolManager.Preload(poolName, false, true);// default behavior
            if (!effectPoolMap.ContainsKey(poolName))
                effectPoolMap.Add(poolName, destroyTime);
            obj.SetActive(false);
        }

        if (callback != null)
            callback(obj);
    }
}
