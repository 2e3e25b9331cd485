// Stand-in for hamsterbyte PoolMaster's ObjectPool: the component that owns pools (pools), their buffer mode, and
// the timed despawns of their instances (run on its Update).
//
// Preload(poolName, forUI, deactivate): makes the buffered instances of the pool of that name last added to
// pools, as children of this object; with deactivate they are switched off at once (the game always passes true).
// forUI is true from the game's UI pool makers only; nothing differs here. Every live ObjectPool is searched by
// the static PoolMaster calls.
using System.Collections.Generic;
using UnityEngine;

namespace hamsterbyte.PoolMaster
{
    public class ObjectPool : MonoBehaviour
    {
        public List<Pool> pools = new List<Pool>();
        public SmartBufferMode smartBufferMode;

        internal static readonly List<ObjectPool> s_Live = new List<ObjectPool>();

        class TimedDespawn
        {
            internal Pool pool;
            internal Pool.Instance instance;
            internal int generation;
            internal float time;
        }

        readonly List<TimedDespawn> m_Timed = new List<TimedDespawn>();

        public void Preload(string poolName, bool forUI, bool deactivate)
        {
            Pool pool = pools.FindLast(p => p != null && p.m_Name == poolName);
            if (pool == null) return;
            pool.m_Owner = this;
            pool.Preload(deactivate);
        }

        internal void DespawnLater(Pool pool, Pool.Instance inst, float delay)
        {
            m_Timed.Add(new TimedDespawn { pool = pool, instance = inst, generation = inst.generation, time = Time.time + delay });
        }

        void Awake()
        {
            if (!s_Live.Exists(p => ReferenceEquals(p, this))) s_Live.Add(this);
        }

        void Update()
        {
            float now = Time.time;
            List<TimedDespawn> due = m_Timed.FindAll(t => t.time <= now);
            m_Timed.RemoveAll(t => t.time <= now);
            foreach (TimedDespawn t in due)
                if (t.instance.spawned && t.instance.generation == t.generation) t.pool.Release(t.instance);
        }

        void OnDestroy()
        {
            s_Live.RemoveAll(p => ReferenceEquals(p, this));
        }
    }
}
