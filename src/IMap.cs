/*
 * A map over a node list; the default lookup treats IDs as one-based indexes.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IMap<NodeType> where NodeType : INode
{
    List<NodeType> Nodes { get; set; }

    NodeType GetNodeByID(int id)
    {
        return Nodes[id - 1];
    }
}
