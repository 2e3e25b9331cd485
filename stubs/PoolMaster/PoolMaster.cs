// Stand-in for hamsterbyte PoolMaster's static PoolMaster: spawn and despawn by pool name over every live
// ObjectPool, really reusing the pooled instances.
//
// SpawnRandomReference(name, position[, rotation]) takes an idle instance of a random template of the first pool
// of that name that has one (growing it when it may), places it (rotation: the template's when none is given),
// switches it on and returns it; null when no pool of that name can give one. Despawn(go[, delay]) returns a pooled
// instance to its pool (inactive, under the pool object), now or after delay seconds of game time; an object no
// pool owns is destroyed instead. GetPool(name) is the first pool of that name, or null.
using UnityEngine;

namespace hamsterbyte.PoolMaster
{
    public static class PoolMaster
    {
        public static GameObject SpawnRandomReference(string poolName, Vector3 position)
        {
            return Spawn(poolName, position, null);
        }

        public static GameObject SpawnRandomReference(string poolName, Vector3 position, Quaternion rotation)
        {
            return Spawn(poolName, position, rotation);
        }

        public static void Despawn(GameObject go)
        {
            Despawn(go, 0f);
        }

        public static void Despawn(GameObject go, float delay)
        {
            if (go == null) return;
            foreach (ObjectPool op in Live())
            {
                foreach (Pool pool in op.pools)
                {
                    if (pool == null) continue;
                    Pool.Instance inst = pool.Find(go);
                    if (inst == null) continue;
                    if (pool.m_Owner == null) pool.m_Owner = op;
                    if (delay > 0f) op.DespawnLater(pool, inst, delay);
                    else pool.Release(inst);
                    return;
                }
            }
            Object.Destroy(go, delay);
        }

        public static Pool GetPool(string poolName)
        {
            foreach (ObjectPool op in Live())
                foreach (Pool pool in op.pools)
                    if (pool != null && pool.m_Name == poolName) return pool;
            return null;
        }

        static GameObject Spawn(string poolName, Vector3 position, Quaternion? rotation)
        {
            foreach (ObjectPool op in Live())
            {
                foreach (Pool pool in op.pools.ToArray())
                {
                    if (pool == null || pool.m_Name != poolName) continue;
                    if (pool.m_Owner == null) pool.m_Owner = op;
                    Pool.Instance inst = pool.Take();
                    if (inst == null) continue;
                    GameObject go = inst.go;
                    go.transform.position = position;
                    go.transform.rotation = rotation.HasValue ? rotation.Value : inst.template.transform.rotation;
                    go.SetActive(true);
                    return go;
                }
            }
            return null;
        }

        static ObjectPool[] Live()
        {
            ObjectPool.s_Live.RemoveAll(p => p == null);
            return ObjectPool.s_Live.ToArray();
        }
    }
}
