/*
 * Converts graph nodes to and from JSON. Each node is flattened into a NodeDataHolder holding its
 * transports, its position as strings and, per transport, the IDs of connected nodes. Lists of
 * holders are wrapped in DataWrapper for JsonUtility, and RealPosition turns the stored strings
 * back into a Vector3.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

[Serializable]
public struct NodeDataHolder
{
    public List<Transport> Transports;
    public StringPosition Position;
    public EnumDictionary ConnectedTo;

    public Vector3 RealPosition()
    {
        float x, y;
        bool sucX, sucY;
        // Invariant culture with thousands separators allowed, so "1,234.50" reads as 1234.5
        // whatever the system locale.
        sucX = float.TryParse(Position.x, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x);
        sucY = float.TryParse(Position.y, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y);

        if (sucX && sucY)
        {
            // z is fixed at -10 rather than read from the stored string.
            return new Vector3(x, y, -10f);
        }
        else
        {
            Debug.Log("Position error");
        }
        // On a parse failure the position is logged as an error and the node is placed at the
        // origin.
        return new Vector3(0, 0, 0);
    }
}

public class NodeConverter
{
    public static string NodeToJson(GameNodeScript node)
    {
        return JsonUtility.ToJson(NodeToData(node));
    }

    private static NodeDataHolder NodeToData(GameNodeScript node)
    {
        EnumDictionary connectedTo = new EnumDictionary()
        {
            Dict = new()
        };
        foreach (var kvp in node.ConnectedNodes)
        {
            EnumIntPair pair = new()
            {
                Key = (int)kvp.Key,
                Values = kvp.Value.Select(n => n.ID).ToList()
            };
            connectedTo.Dict.Add(pair);
        }

        return new NodeDataHolder
        {
            Transports = node.Transports.ToList(),
            Position = node.Position.ToStringPosition(),
            ConnectedTo = connectedTo
        };
    }

    public static string ListToJson(List<GameNodeScript> nodes)
    {
        List<NodeDataHolder> list = new List<NodeDataHolder>();
        foreach (var node in nodes)
        {
            list.Add(NodeToData(node));
        }
        // JsonUtility cannot serialize a bare list at the top level, so the list goes inside a
        // wrapper struct.
        return JsonUtility.ToJson(new DataWrapper { data = list});
    }

    public static Task<DataWrapper> JsonToListAsync(string json)
    {
        Debug.Log($"JsonToList in Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
        DataWrapper wrapper = JsonUtility.FromJson<DataWrapper>(json);

        // Parsing happens synchronously on the calling thread, and the returned task is already
        // complete.
        return Task.FromResult(wrapper);
    }

    [Serializable]
    public struct DataWrapper
    {
        public List<NodeDataHolder> data;
    }
}
