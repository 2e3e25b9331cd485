// Stand-in for NodeCanvas's NodeCanvas.Framework graph parts (no node runs here): Node, Connection and Task as the
// serializable data a graph is made of, and IBlackboard, what a graph's blackboard is.
//
// Data is in private [SerializeField] fields, the form the game's UnitySerializationSurrogate reads when it walks a
// type and its bases (it sets them on deserialization). The game defines no node or task type of its own.
using System;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public interface IBlackboard
    {
    }

    [Serializable]
    public abstract class Node
    {
    }

    [Serializable]
    public class Connection
    {
#pragma warning disable 0649
        [SerializeField] Node m_SourceNode;
        [SerializeField] Node m_TargetNode;
#pragma warning restore 0649

        internal Node SourceNode { get { return m_SourceNode; } }
        internal Node TargetNode { get { return m_TargetNode; } }
    }

    [Serializable]
    public abstract class Task
    {
    }
}
