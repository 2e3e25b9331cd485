// Stand-in for NodeCanvas's NodeCanvas.BehaviourTrees.BehaviourTree (no node runs here): a graph asset that holds
// the nodes, connections and start node loaded from its serialized data, and its blackboard and agent.
//
// LoadGraphData(data, validate) replaces the graph's content with data's (null data empties it; with validate,
// connections whose ends are not nodes of this graph are dropped). The game never starts a tree and defines no node
// task to tick, so Stop(success) has no run to end.
using System.Collections.Generic;
using NodeCanvas.Framework;
using NodeCanvas.Framework.Internal;
using UnityEngine;

namespace NodeCanvas.BehaviourTrees
{
    public class BehaviourTree : ScriptableObject
    {
        readonly List<Node> m_Nodes = new List<Node>();
        readonly List<Connection> m_Connections = new List<Connection>();
        Node m_PrimeNode;

        public IBlackboard blackboard { get; set; }

        public Component agent { get; set; }

        public void LoadGraphData(GraphSerializationData data, bool validate)
        {
            m_Nodes.Clear();
            m_Connections.Clear();
            m_PrimeNode = null;
            if (data == null) return;
            foreach (Node n in data.Nodes)
                if (n != null && !m_Nodes.Contains(n)) m_Nodes.Add(n);
            foreach (Connection c in data.Connections)
            {
                if (c == null) continue;
                if (validate && (!m_Nodes.Contains(c.SourceNode) || !m_Nodes.Contains(c.TargetNode))) continue;
                m_Connections.Add(c);
            }
            if (data.PrimeNode != null && m_Nodes.Contains(data.PrimeNode)) m_PrimeNode = data.PrimeNode;
            else if (m_Nodes.Count > 0) m_PrimeNode = m_Nodes[0];
        }

        public void Stop(bool success)
        {
        }
    }
}
