using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stop's data with its place on the screen, as GameNodeScript.LoadData takes it.
/// </summary>
public struct NodeData
{
    public int ID;
    public Vector3 Position;
    public Dictionary<Transport, HashSet<GameNodeScript>> ConnectedNodes;
    public HashSet<Transport> Transports;
}
