/*
 * Builds the game's transport graph of node objects, either randomly on a grid or from saved node
 * data. Random generation places kept nodes on a jittered Rows×Columns grid in row-major order,
 * gives each one a transport set, then links nodes for each transport by breadth-first searches
 * over the grid. Loading instantiates nodes in list order and rebuilds their links from stored
 * one-based IDs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Config;
using UnityEngine;

public class SimpleGraphGenerator : MonoBehaviour, IGraphGenerator
{
    private int Rows = 5;
    private int Columns = 5;
    private float ProbabilityOfKeeping = 0.85f;
    private float ProbabilityTram = 0.1f;
    private float ProbabilityTaxi = 0.2f;
    public GameNodeScript NodeScript { get; set; }
    public GameEdgeScript EdgeScript { get; set; }
    private Camera cam;

    public void LoadConfig(GraphConfig config)
    {
        Rows = config.Rows;
        Columns = config.Columns;
        ProbabilityOfKeeping = config.probOfKeepeingNode;
        ProbabilityTaxi = config.probTaxi;
        ProbabilityTram = config.probTram;
        // The camera is only assigned here, so LoadConfig must run before GenerateNodesAsync.
        cam = Camera.main;
    }

    public Task<List<GameNodeScript>> GenerateNodesAsync()
    {
        List<GameNodeScript> Nodes = new();
        GameNodeScript[,] AllNodes = new GameNodeScript[Rows, Columns];

        // The grid spans half a screen per column and per row, and dividing by Columns - 1 and
        // Rows - 1 needs at least two of each. With width 1920 and 5 columns: 1920*5/2 = 4800 and
        // dx = 1200, so columns sit at x = -1920, -720, 480, 1680, 2880 before jitter.
        int ScreenWidthBounds = Screen.width * Columns / 2;
        int ScreenHeightBounds = Screen.height * Rows / 2;
        int dx = ScreenWidthBounds / (Columns - 1);
        int dy = ScreenHeightBounds / (Rows - 1);

        int ID = 0;
        for (int i = 0; i < Rows; i++)
        {
            for (int j = 0; j < Columns; j++)
            {
                // With ProbabilityOfKeeping 0.85, a cell is left empty when Random.value < 0.15;
                // edge generation skips null cells, and they block its searches.
                if (Random.value < 1.0f - ProbabilityOfKeeping)
                {
                    AllNodes[i, j] = null;
                    continue;
                }
                Vector3 pos = new Vector3(-Screen.width + dx * j + FromRange(15), -Screen.height + dy * i + FromRange(15), 0);
                Vector3 realPos = cam.ScreenToWorldPoint(pos);
                var instNode = Instantiate(NodeScript, realPos, Quaternion.identity);
                // IDs count kept nodes from 1 in row-major order, which matches the Nodes[id - 1]
                // lookup in IMap.
                instNode.SetId(++ID);
                instNode.SetPos(realPos);
                instNode.Transports = ChooseTransports();
                AllNodes[i, j] = instNode;
                Nodes.Add(instNode);
            }
        }
        GenerateEdges(AllNodes);
        return Task.FromResult(Nodes);
    }

    public Task<List<GameNodeScript>> GenerateNodesFromExistingAsync(List<NodeDataHolder> nodes)
    {
        List<GameNodeScript> Nodes = new();
        int ID = 0;
        foreach (var node in nodes)
        {
            var realPos = node.RealPosition();
            var instNode = Instantiate(NodeScript, realPos, NodeScript.transform.rotation);
            instNode.SetId(++ID);
            instNode.SetPos(realPos);
            instNode.Transports = node.Transports.ToHashSet();
            Nodes.Add(instNode);
        }

        // Linking runs only after every node exists, because stored neighbour IDs are resolved as
        // one-based indexes into Nodes, which follows the input list's order.
        for (int i = 0; i < nodes.Count; i++)
        {
            foreach (var entry in nodes[i].ConnectedTo.Dict)
            {
                HashSet<GameNodeScript> ConnectedSet = new();
                foreach (var connectedID in entry.Values)
                {
                    ConnectedSet.Add(Nodes[connectedID - 1]);
                }
                // Each stored transport key replaces that node's whole set for the transport.
                Nodes[i].ConnectedNodes[(Transport)entry.Key] = ConnectedSet;
            }
        }

        return Task.FromResult(Nodes);
    }

    private void GenerateEdges(GameNodeScript[,] AllNodes)
    {
        for (int i = 0; i < AllNodes.GetLength(0); i++)
        {
            for (int j = 0; j < AllNodes.GetLength(1); j++)
            {
                if (AllNodes[i, j] == null)
                    continue;
                foreach (var tr in AllNodes[i, j].Transports)
                {
                    CreateEdges(AllNodes, i, j, tr, 2, ProbFromTransport(tr));
                }
            }
        }
    }

    /// <summary>
    /// Links the node at (r, c) for one transport unless it already has more than min such links. A
    /// breadth-first search spreads to all eight neighbours; cells without the transport are still
    /// passed through, but empty cells stop the search at that point.
    /// </summary>
    private void CreateEdges(GameNodeScript[,] AllNodes, int r, int c, Transport tr, int min, float prob = 1.0f)
    {
        var CurNode = AllNodes[r, c];
        int CreatedCounter = CurNode.ConnectedCount(tr);
        if (CreatedCounter > min)
            return;
        bool[,] used = new bool[Rows, Columns];
        Queue<Vector2Int> queue = new Queue<Vector2Int>();
        queue.Enqueue(new Vector2Int(r, c));

        var directions = new[]
        {
            new Vector2Int(-1, 0), // Up
            new Vector2Int(1, 0), // Down
            new Vector2Int(0, -1), // Left
            new Vector2Int(0, 1), // Right

            new Vector2Int(-1, -1), // Up-Left
            new Vector2Int(-1, 1), // Up-Right
            new Vector2Int(1, -1), // Down-Left
            new Vector2Int(1, 1)  // Down-Right
        };

        while (queue.Count > 0)
        {
            Vector2Int currentPos = queue.Dequeue();
            directions.Shuffle();
            foreach (var direction in directions)
            {
                var neighborPos = currentPos + direction;

                if (!IsInBounds(neighborPos) || AllNodes[neighborPos.x, neighborPos.y] == null || used[neighborPos.x, neighborPos.y])
                    continue;

                var NeighborNode = AllNodes[neighborPos.x, neighborPos.y];

                if (NeighborNode.ContainsTransport(tr))
                {
                    // The start cell is never marked used, so the search can reach it again; the
                    // ID check stops a node from linking to itself.
                    if (Random.value < prob && NeighborNode.ID != CurNode.ID)
                    {
                        NeighborNode.AddConnectedNode(CurNode, tr);
                        CurNode.AddConnectedNode(NeighborNode, tr);
                        // Links are added in both directions. Once the count passes min, the
                        // search ends with chance prob: for Cab at 0.8 with min 2, the third link
                        // stops it 80% of the time, and otherwise linking continues further out.
                        if (++CreatedCounter > min && Random.value < prob)
                            return;
                    }
                }

                used[neighborPos.x, neighborPos.y] = true;
                queue.Enqueue(neighborPos);
            }
        }
    }

    private float ProbFromTransport(Transport tr)
    {
        // The chance of linking each candidate; only Cab links are sometimes skipped.
        return tr switch
        {
            Transport.Cab => 0.8f,
            Transport.Taxi => 1.0f,
            Transport.Tram => 1.0f,
            _ => 1.0f,
        };
    }

    private bool IsInBounds(Vector2Int vec)
    {
        return vec.x >= 0 && vec.x < Rows && vec.y >= 0 && vec.y < Columns;
    }


    private float FromRange(float val)
    {
        return Random.Range(-val, val);
    }

    private HashSet<Transport> ChooseTransports()
    {
        HashSet<Transport> transports = new HashSet<Transport>();
        // Cab uses the default prob of 1.0, and Random.value never exceeds 1, so every node offers
        // Cab.
        AddTransportWithProbability(transports, Transport.Cab);
        AddTransportWithProbability(transports, Transport.Taxi, prob: ProbabilityTaxi);
        AddTransportWithProbability(transports, Transport.Tram, prob: ProbabilityTram);
        return transports;
    }

    private void AddTransportWithProbability(HashSet<Transport> transports, Transport tr, float prob = 1.0f)
    {
        if (Random.value <= prob)
        {
            transports.Add(tr);
        }
    }
}
