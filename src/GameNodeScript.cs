/*
 * Holds one graph stop: its ID, world position, served transports and neighbour sets per
 * transport, plus its label, sprite and highlight. Game logic queries neighbours through the
 * connection methods and toggles the highlighter, and a mouse click reports the ID through
 * LogicCaller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Color = UnityEngine.Color;

public class GameNodeScript : MonoBehaviour, INode
{
    /// <summary>
    /// No-op default, so clicks before a handler is wired do nothing.
    /// </summary>
    public Action<int> LogicCaller = (int x) => { };

    [SerializeField] private SpriteRenderer ChildSpriteRenderer;
    [SerializeField] private SpriteRenderer HighlighterRenderer;
    public Vector3 Position;
    public HashSet<Transport> Transports { get; set; } = new HashSet<Transport>();
    public Dictionary<Transport, HashSet<GameNodeScript>> ConnectedNodes { get; set; } = new Dictionary<Transport, HashSet<GameNodeScript>>();
    public int ID { get; set; }
    /// <summary>
    /// Creates empty neighbour sets for the three transports so AddConnectedNode finds its key;
    /// LoadData later replaces the whole dictionary.
    /// </summary>
    public void Awake()
    {
        foreach (var i in new[] { Transport.Cab, Transport.Taxi, Transport.Tram })
        {
            ConnectedNodes[i] = new HashSet<GameNodeScript>();
        }
    }

    public void LoadData(NodeData data)
    {
        SetId(data.ID);
        // The position is converted from screen to world coordinates, so Camera.main must exist
        // when this runs.
        SetPos(Camera.main.ScreenToWorldPoint(data.Position));
        ConnectedNodes = data.ConnectedNodes;
        Transports = data.Transports;
    }

    public void AddConnectedNode(GameNodeScript node, Transport tr)
    {
        ConnectedNodes[tr].Add(node);
    }

    public int ConnectedCount(Transport tr)
    {
        return ConnectedNodes[tr].Count;
    }

    public void SetSprite(Sprite sprite, Vector3 scale)
    {
        ChildSpriteRenderer.sprite = sprite;

        ChildSpriteRenderer.transform.localScale = scale; // Adjust as needed

        var text = GetComponentInChildren<TextMeshPro>();
        text.transform.position = transform.position;
        text.transform.localScale = scale;
    }

    public void SetId(int id)
    {
        ID = id;
        GetComponentInChildren<TextMeshPro>().SetText(id.ToString());
    }

    public void SetPos(Vector3 pos)
    {
        Position = pos;
    }

    public Vector3 GetPos()
    {
        return Position;
    }

    public bool ContainsTransport(Transport transport)
    {
        return Transports.Contains(transport);
    }

    public bool ConnectedTo(Transport tr, int ID)
    {
        // A stop that does not serve tr answers false even if a neighbour set for tr is filled.
        if (!ContainsTransport(tr))
            return false;

        foreach (var node in ConnectedNodes[tr])
        {
            if (node.ID == ID)
                return true;
        }
        return false;
    }

    public HashSet<GameNodeScript> AllConnectedToTransport(Transport tr)
    {
        // Returns the stored set itself, so a caller that changes it changes the graph.
        return ConnectedNodes[tr];
    }
    public HashSet<GameNodeScript> AllConnectedToUsingTransports(HashSet<Transport> transports)
    {
        var ret = new HashSet<GameNodeScript>();
        foreach (var tr in transports)
        {
            ret.UnionWith(AllConnectedToTransport(tr));
        }
        return ret;
    }
    public HashSet<GameNodeScript> AllConnected()
    {
        return new HashSet<GameNodeScript>(ConnectedNodes[Transport.Cab].Union(ConnectedNodes[Transport.Taxi].Union(ConnectedNodes[Transport.Tram])));
    }

    /// <summary>
    /// Tests every transport key; e.g. {Cab, Tram} when both lines join the two stops.
    /// </summary>
    public HashSet<Transport> TransportsBetweenNodes(int other)
    {
        var ret = new HashSet<Transport>();
        foreach (var transport in ConnectedNodes.Keys)
        {
            if (ConnectedTo(transport, other))
                ret.Add(transport);
        }
        return ret;
    }

    private void OnMouseDown()
    {
        LogicCaller(ID);
    }

    public void HighlighterChange(bool state = true)
    {
        HighlighterRenderer.enabled = state;
    }
}
