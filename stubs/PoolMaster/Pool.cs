// Stand-in for hamsterbyte PoolMaster's Pool: one named pool, its templates (uniquePool) and their instances.
//
// new Pool(name, buffer, allowGrowth, persistent, hide): buffer = instances per template that Preload makes and
// that shrinking keeps; allowGrowth = Spawn may make new instances when none is idle, up to maxBuffer per
// template; persistent and hide are kept as given (the game passes false and its own hide flag, which it applies
// itself to the template before Preload). Instances are clones of a template, children of the ObjectPool that
// preloaded or spawned them; idle ones are inactive.
using System.Collections.Generic;
using UnityEngine;

namespace hamsterbyte.PoolMaster
{
    public class Pool
    {
        public int maxBuffer;
        public List<GameObject> uniquePool = new List<GameObject>();

        internal readonly string m_Name;
        internal readonly int m_Buffer;
        internal readonly bool m_AllowGrowth;
        internal readonly bool m_Persistent;
        internal readonly bool m_Hide;
        internal ObjectPool m_Owner;
        internal readonly List<Instance> m_Instances = new List<Instance>();

        internal class Instance
        {
            internal GameObject go;
            internal GameObject template;
            internal bool spawned;
            internal int generation;    // counts spawns, so a timed despawn only ends the spawn it was made for
        }

        public Pool(string poolName, int buffer, bool allowGrowth, bool persistent, bool hide)
        {
            m_Name = poolName;
            m_Buffer = buffer;
            m_AllowGrowth = allowGrowth;
            m_Persistent = persistent;
            m_Hide = hide;
        }

        // Instances of one template that still exist (destroyed ones are dropped).
        internal List<Instance> InstancesOf(GameObject template)
        {
            m_Instances.RemoveAll(i => i.go == null);
            List<Instance> list = new List<Instance>();
            foreach (Instance i in m_Instances)
                if (ReferenceEquals(i.template, template)) list.Add(i);
            return list;
        }

        internal Instance Find(GameObject go)
        {
            foreach (Instance i in m_Instances)
                if (ReferenceEquals(i.go, go)) return i;
            return null;
        }

        internal int Cap { get { return Mathf.Max(maxBuffer, m_Buffer); } }

        internal Instance AddInstance(GameObject template, bool deactivate)
        {
            Transform parent = m_Owner != null ? m_Owner.transform : null;
            GameObject go = (GameObject)Object.Instantiate(template, parent);
            go.name = template.name;
            if (deactivate) go.SetActive(false);
            Instance inst = new Instance { go = go, template = template };
            m_Instances.Add(inst);
            return inst;
        }

        // Makes instances of every template up to the buffer count.
        internal void Preload(bool deactivate)
        {
            foreach (GameObject template in uniquePool)
            {
                if (template == null) continue;
                for (int n = InstancesOf(template).Count; n < m_Buffer; n++) AddInstance(template, deactivate);
            }
        }

        // An idle instance of a random template, growing the pool when allowed; null when the pool is spent.
        internal Instance Take()
        {
            List<GameObject> templates = uniquePool.FindAll(t => t != null);
            if (templates.Count == 0) return null;
            GameObject template = templates[Random.Range(0, templates.Count)];
            List<Instance> list = InstancesOf(template);
            Instance idle = list.Find(i => !i.spawned);
            if (idle == null && m_AllowGrowth && list.Count < Cap)
            {
                bool doubling = m_Owner != null && m_Owner.smartBufferMode == SmartBufferMode.DoubleThenHalf;
                int add = doubling ? Mathf.Max(1, list.Count) : 1;
                add = Mathf.Min(add, Cap - list.Count);
                for (int n = 0; n < add; n++)
                {
                    Instance made = AddInstance(template, true);
                    if (idle == null) idle = made;
                }
            }
            if (idle == null) return null;
            idle.spawned = true;
            idle.generation++;
            return idle;
        }

        // Back to idle: inactive, under the pool object again. With DoubleThenHalf, a template whose instances are
        // all idle again loses half of those beyond the buffer count.
        internal void Release(Instance inst)
        {
            if (!inst.spawned) return;
            inst.spawned = false;
            if (inst.go == null) return;
            inst.go.SetActive(false);
            if (m_Owner != null) inst.go.transform.SetParent(m_Owner.transform, true);
            if (m_Owner == null || m_Owner.smartBufferMode != SmartBufferMode.DoubleThenHalf) return;
            List<Instance> list = InstancesOf(inst.template);
            if (list.Count <= m_Buffer || list.Exists(i => i.spawned)) return;
            int keep = Mathf.Max(m_Buffer, list.Count / 2);
            for (int n = list.Count - 1; n >= keep; n--)
            {
                m_Instances.Remove(list[n]);
                Object.Destroy(list[n].go);
            }
        }
    }
}
