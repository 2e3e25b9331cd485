// Stand-in for NodeCanvas's NodeCanvas.Framework.Internal data classes: what AIDataManager deserializes with the
// game's BinaryFormatter (fields set by deserialization). GraphSerializationData holds a graph's nodes, connections
// and start node; BlackboardSource holds a blackboard's variables (name -> value) and is an IBlackboard.
// NodeCanvas's canvas groups are left out: their class, NodeCanvas.Framework.CanvasGroup, is in the game's own
// code, out of reach of the stand-ins.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework.Internal
{
    [Serializable]
    public class GraphSerializationData
    {
#pragma warning disable 0649
        [SerializeField] List<Node> m_Nodes = new List<Node>();
        [SerializeField] List<Connection> m_Connections = new List<Connection>();
        [SerializeField] Node m_PrimeNode;
#pragma warning restore 0649

        internal List<Node> Nodes { get { return m_Nodes; } }
        internal List<Connection> Connections { get { return m_Connections; } }
        internal Node PrimeNode { get { return m_PrimeNode; } }
    }

    [Serializable]
    public class BlackboardSource : IBlackboard
    {
        [SerializeField] Dictionary<string, object> m_Variables = new Dictionary<string, object>();

        internal Dictionary<string, object> Variables { get { return m_Variables; } }
    }
}
