/*
 * Loads NodeCanvas behaviour trees and blackboards from binary TextAssets fetched through
 * ResManager.Load2, and keeps all of its state in static dictionaries. Tree resources are cached
 * as in-memory byte streams, so each new tree instance is deserialized from memory rather than
 * loaded again. Trees are pooled per name: GetBehaviourTreeByName and GetSubBehaviourTreeByName
 * take an idle tree from the pool, or load one if none is idle, and ReturnToPool puts it back
 * after stopping it. Blackboards are deserialized once per name and shared. Clean empties all
 * three caches.
 */
using System.IO;
using UnityEngine;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework.Internal;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class AIDataManager
{
    private const string BTPath = "Resources/AI/BehaviorTrees/NodeCanvas/";
    private const string BBPath = "Resources/AI/BehaviorTrees/NodeCanvas/";
    private const string SubBTPath = "Resources/AI/BehaviorTrees/NodeCanvas/";

    private const string MonsterBTPath = "Resources/AI/BehaviorTrees/NodeCanvas/";
    private const string MonsterBBPath = "Resources/AI/BehaviorTrees/NodeCanvas/";

    /// <summary>
    /// Raw tree bytes keyed by resource name. Deserialize rewinds each stream after reading, so one
    /// cached stream can build any number of tree instances.
    /// </summary>
    private static Dictionary<string, MemoryStream> bts = new Dictionary<string, MemoryStream>();
    private static Dictionary<string, BlackboardSource> bbs = new Dictionary<string, BlackboardSource>();

    /// <summary>
    /// Idle trees keyed by tree name, for both monster and non-monster trees.
    /// </summary>
    private static Dictionary<string, Queue<BehaviourTree>> monsterPool = new Dictionary<string, Queue<BehaviourTree>>();
    private const int monsterPoolSize = 3;
    private const int heroPoolSize = 3;

    public AIDataManager()
    {

    }
    /// <summary>
    /// The first request for a name finds no pool, so LoadBT(name, isMonster) returns one tree and
    /// also creates a pool of 3 more. The next 3 requests dequeue those. A fifth request finds the
    /// queue empty but present, so LoadBT loads a single fresh tree and does not refill the pool.
    /// </summary>
    public static BehaviourTree GetBehaviourTreeByName(string btname, bool isMonster, ulong id)
    {
        BehaviourTree clone = null;
        Queue<BehaviourTree> pool;
        if (monsterPool.TryGetValue(btname, out pool))
        {
            if (pool.Count > 0)
            {
                clone = pool.Dequeue();
            }
        }

        if (clone == null)
        {
            clone = LoadBT(btname, isMonster);
        }
        
        return clone;
    }
    /// <summary>
    /// The blackboard check only logs an error; the tree is still handed out. When nothing can be
    /// loaded, subtree keeps whatever value the caller passed in.
    /// </summary>
    public static void GetSubBehaviourTreeByName(string btname, ref BehaviourTree subtree)
    {
        BehaviourTree clone = null;
        Queue<BehaviourTree> pool;
        if (monsterPool.TryGetValue(btname, out pool))
        {
            if (pool.Count > 0)
            {
                clone = pool.Dequeue();
            }
        }

        if (clone == null)
        {
            clone =  LoadBT(btname, false);
        }

        if (clone != null && clone.blackboard != null)
        {
            UnityEngine.Debug.LogError("error bt not null");
        }
        if (clone == null)
        {
            return;
        }

        subtree = clone;
    }
    public static GraphSerializationData Deserialize(MemoryStream ms)
    {
        BinaryFormatter bf = UnitySerializationSurrogate.GetBinaryFormatter();
        GraphSerializationData gen = bf.Deserialize(ms) as GraphSerializationData;

        // The stream is rewound so the next call on the same cached stream starts reading from the
        // beginning.
        ms.Position = 0;

        return gen;
    }
    public static BehaviourTree LoadBT(string name, string path)
    {
        if (string.IsNullOrEmpty(name)) return null;

        BehaviourTree bt = null;


        bt = ScriptableObject.CreateInstance<BehaviourTree>();

        MemoryStream ms = null;

        // Only the first request for a name reads the resource. A failed load is not cached, so it
        // is retried on the next call.
        if (!bts.TryGetValue(name, out ms))
        {
            TextAsset ta = ResManager.Load2(path + name) as TextAsset;

            if (ta != null)
            {
                byte[] tab = ta.bytes;
                ms = new MemoryStream(tab);

                bts.Add(name, ms);
            }
            else
            {
                Debug.LogError("behaviour tree path error , name = " + path + name);
            }
        }

       

        // A missing resource leaves ms null here, and no tree is returned.
        if (ms == null) return null;
        bt.LoadGraphData(Deserialize(ms), true);
        // Blackboard and agent are cleared so that each user of the tree can assign its own.
        bt.blackboard = null;

        bt.agent = null;

        return bt;
    }
    public static BehaviourTree LoadBT(string name, bool isMonster)
    {
        string path = isMonster ? MonsterBTPath : BTPath;
        BehaviourTree bt = LoadBT(name, path);

        // Pools are created only when a name has none yet. This costs 4 deserializations on the
        // first load: the returned tree plus 3 pooled ones.
        if (isMonster)
        {
            Queue<BehaviourTree> list;
            if (!monsterPool.TryGetValue(name, out list))
            {
                list = new Queue<BehaviourTree>();
                for (int i = 0; i < monsterPoolSize; i++)
                {
                    BehaviourTree b = LoadBT(name, path);
                    list.Enqueue(b);
                }

                monsterPool.Add(name, list);
            }
        }
        else
        {
            // Non-monster trees go into the same monsterPool dictionary, using heroPoolSize.
            Queue<BehaviourTree> list;
            if (!monsterPool.TryGetValue(name, out list))
            {
                list = new Queue<BehaviourTree>();
                for (int i = 0; i < heroPoolSize; i++)
                {
                    BehaviourTree b = LoadBT(name, path);
                    list.Enqueue(b);
                }

                monsterPool.Add(name, list);
            }
        }

        return bt;
    }
    public static BlackboardSource GetBlackBoardByName(string bbname)
    {
		return LoadBB (bbname, BBPath);
    }
    public static BlackboardSource LoadBB(string name, string path)
    {
        if (string.IsNullOrEmpty(name)) return null;

        BlackboardSource bb = null;
        // Every caller gets the same BlackboardSource instance for a name, not a copy.
        if (!bbs.TryGetValue(name, out bb))
        {
            TextAsset ta = ResManager.Load2(path + name) as TextAsset;
            if (ta == null)
            {
                Debug.LogError("blackboard path error , name = " + path + name);
                return null;
            }

            MemoryStream m = new MemoryStream(ta.bytes);
            BinaryFormatter bf = UnitySerializationSurrogate.GetBinaryFormatter();

            bb = bf.Deserialize(m) as BlackboardSource;
            m.Close();


            // If the bytes do not deserialize to a BlackboardSource, null is stored. Later calls
            // for that name then return null without reloading.
            bbs.Add(name, bb);
        }

        return bb;
    }
    public static BlackboardSource LoadBB(string name)
    {
        return LoadBB(name, BBPath);
    }

    /// <summary>
    /// A name with no pool gets a new queue here, and the queue has no size limit. The tree is
    /// stopped and detached from its blackboard and agent, so the next GetBehaviourTreeByName
    /// caller receives it bare.
    /// </summary>
    public static void ReturnToPool(string btname, BehaviourTree bt)
    {
        if (bt != null)
        {
            Queue<BehaviourTree> pool;
            if (monsterPool.TryGetValue(btname, out pool))
            {
                pool.Enqueue(bt);
            }else
            {
                pool = new Queue<BehaviourTree>();
                pool.Enqueue(bt);
                monsterPool.Add(btname, pool);
            }

            bt.Stop(true);
            bt.blackboard = null;
            bt.agent = null;
        }
    }
    /// <summary>
    /// After this call, later requests reload resources and rebuild the pools from scratch.
    /// </summary>
    public static void Clean()
    {
        bts.Clear();
        bbs.Clear();
        monsterPool.Clear();
    }
}
