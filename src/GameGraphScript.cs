/*
 * Holds the game graph of nodes and answers route queries over it. Awake builds the graph
 * generator from the serialized node and edge templates. GenerateGraph either creates new nodes or
 * rebuilds them from MapDataHolder's JSON, then numbers them from 1 in list order and hands each
 * its sprite and click callback. RenderGraph draws each connected pair once, and SaveGraph writes
 * the nodes back as JSON. GetNodeByID relies on that numbering, and ShortestPathAsync searches it
 * while counting transport tickets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public class GameGraphScript : MonoBehaviour, IMap<GameNodeScript>
{
    public Camera cam;

    [SerializeField] private GameNodeScript NodeScript;
    [SerializeField] private GameEdgeScript EdgeScript;
    [SerializeField] private MapData MapDataHolder;
    
    [SerializeField] private Sprite[] SpriteOptions;
    
    public List<GameNodeScript> Nodes { get; set; }
    
    /// <summary>
    /// Nodes receive the delegate value present when GenerateGraph runs, so assigning this field
    /// later does not reach nodes that already exist.
    /// </summary>
    public Action<int> LogicNodeClickCaller;
    
    private IGraphGenerator GraphGenerator;

    private void Awake()
    {
        GraphGenerator = new SimpleGraphGenerator
        {
            NodeScript = NodeScript,
            EdgeScript = EdgeScript
        };
    }
    
    public void SetCam()
    {
        cam = Camera.main;
    }

    public async Task GenerateGraph()
    {
        Debug.Log($"Gnerating graph in Thread: {Thread.CurrentThread.ManagedThreadId}");
        if (!MapDataHolder.mapSelected)
        {
            Debug.Log("Creating new map");
            Nodes = await GraphGenerator.GenerateNodesAsync();
        }
        else
        {
            Debug.Log("From already existing");
            // The JSON is parsed on a thread-pool thread through Task.Run before the generator
            // rebuilds the nodes.
            NodeConverter.DataWrapper data = await Task.Run(() => NodeConverter.JsonToListAsync(MapDataHolder.jsonData));
            Nodes = await GraphGenerator.GenerateNodesFromExistingAsync(data.data);
        }
        
        
        // Numbering must come before sprite setup and before any GetNodeByID call, because lookups
        // index the list by ID.
        SetNodeIDs();
        SetNodeSpritesAndCaller();
    }

    public void RenderGraph()
    {
        RenderEdges();
    }

    public void SaveGraph()
    {
        MapDataHolder.jsonData = NodeConverter.ListToJson(Nodes);
    }

    public void LoadConfig(Config.GraphConfig config)
    {
        GraphGenerator.LoadConfig(config);
    }
    
    private void SetNodeIDs()
    {
        for(int i=0; i<Nodes.Count; i++)
        {
            // IDs start at 1, so node k sits at Nodes[k-1], which is what GetNodeByID reads.
            Nodes[i].SetId(i+1);
        }
    }
    
    
    private void SetNodeSpritesAndCaller()
    {
        var singleSize = new Vector3(1.2f, 1.2f, 1f);
        var twinSize = new Vector3(1.5f, 1.5f, 1f);
        
        foreach (var node in Nodes)
        {
            // Transports act as bit flags: Taxi adds 1 and Tram adds 2. For example, Taxi plus
            // Tram gives 3, and a node with only Cab gives 0. SpriteOptions therefore needs four
            // entries. Only index 0 uses the smaller size.
            int spriteOptionNumber = NumberFromTransports(node.Transports);
            if (spriteOptionNumber == 0)
            {
                node.SetSprite(SpriteOptions[spriteOptionNumber], singleSize);    
            }
            else
            {
                node.SetSprite(SpriteOptions[spriteOptionNumber], twinSize);
            }
            
            node.LogicCaller = LogicNodeClickCaller;
        }
    }

    private void RenderEdges()
    {
        Debug.Log("Rendering edges");
        //iterate over all nodes, check their transport, check which nodes are connected by this transport and are accessible from this traversal (visited)
        //render edges from current node to all (without duplicates), only if both nodes exist and are not null
        var visited = new HashSet<int>();
        // A node's ID enters visited only after all its edges are drawn, so each pair is drawn
        // once, from the earlier node. For example, with nodes 1 and 2 connected, node 1 draws the
        // edge because 2 is not visited; node 2 then skips it because 1 is visited.
        foreach (var node in Nodes.Where(x => x != null))
        {
            foreach (var tr in node.Transports)
            {
                foreach (var innerNode in node.AllConnectedToTransport(tr))
                {
                    if (!visited.Contains(innerNode.ID))
                    {
                        var edge = Instantiate(EdgeScript);
                        edge.SetSprite(NumberFromTransport(tr), new Vector3[]{node.GetPos(), innerNode.GetPos()});
                    }
                }
            }
            
            visited.Add(node.ID);
        }
    }

    /// <summary>
    /// Cab and any transport not listed both use texture 0.
    /// </summary>
    private int NumberFromTransport(Transport tr)
    {
        switch (tr)
        {
            case Transport.Cab:
                return 0;
            case Transport.Taxi:
                return 1;
            case Transport.Tram:
                return 2;
            default:
                return 0;
        }
    }

    private int NumberFromTransports(HashSet<Transport> transports)
    {
        int res = 0;
        if (transports.Contains(Transport.Taxi))
        {
            res += 1;
        }
        if (transports.Contains(Transport.Tram))
        {
            res += 2;
        }

        return res;
    }

    /// <summary>
    /// Valid IDs are 1..Nodes.Count. Any other value makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public GameNodeScript GetNodeByID(int id)
    {
        return Nodes[id-1];
    }

    public List<Vector2> ListIDToPositions(List<int> ids)
    {
        var res = new List<Vector2>();
        foreach (var id in ids)
        {
            res.Add(GetNodeByID(id).GetPos());
        }

        return res;
    }

    /// <summary>
    /// Breadth-first search in which each queue entry carries its whole move list and its own
    /// remaining ticket counts, so paths come out in order of length. The result starts with a
    /// Move(from) entry, followed by one move per step. Transports missing from tokens are never
    /// used. Nodes in taken can be the target but are never passed through.
    /// </summary>
    public async Task<List<Move>> ShortestPathAsync(int from, int to, Dictionary<Transport, int> tokens, HashSet<int> taken)
    {
        var res = await Task.Run(() =>
        {
            Queue<(List<Move>, Dictionary<Transport, int> )> q = new Queue<(List<Move>, Dictionary<Transport, int>)>();
            var visited = new HashSet<int>();

            q.Enqueue((new List<Move>() { new Move(from) }, new Dictionary<Transport, int>(tokens)));

            while (q.Count > 0)
            {
                var tokenInfo = q.Dequeue();
                var path = tokenInfo.Item1;
                var pathTokens = tokenInfo.Item2;
                var lastMove = path[path.Count - 1];
                var current = GetNodeByID(lastMove.NewPosition);
                
                foreach (var trans in current.Transports.Where(tr => pathTokens.ContainsKey(tr)))
                {
                    foreach (var node in current.AllConnectedToTransport(trans))
                    {
                        // Reaching the target is accepted before the taken check, so the target
                        // may be taken; the last step still needs a ticket for its transport.
                        if (node.ID == to && pathTokens[trans] > 0)
                        {
                            var newPath = new List<Move>(path);
                            newPath.Add(new Move(node.ID, trans));
                            return newPath;
                        }

                        // The ticket dictionary is copied per branch, so one path spending a
                        // ticket does not reduce the tickets of sibling paths.
                        if (!taken.Contains(node.ID) && !visited.Contains(node.ID) && pathTokens.TryGetValue(trans, out var tokensAvailable) && tokensAvailable > 0)
                        {
                            var newTokens = new Dictionary<Transport, int>(pathTokens);
                            newTokens[trans]--;
                            q.Enqueue((new List<Move>(path)
                            {
                                new Move(node.ID, trans)
                            }, newTokens));
                        }
                    }
                }

                // A node is marked only after it has been expanded, so it can be queued more than
                // once before its first dequeue.
                visited.Add(current.ID);
            }

            return null; // No path found considering token constraints
        });

        // Choose a random node to go to
        if (res != null)
        {
            return res;
        }
        
        // With no route, one random neighbour reachable with a ticket is chosen instead. With no
        // such neighbour, a standing-still pair is returned, so every result has at least two moves.
        GameNodeScript start = GetNodeByID(from);
        var usableTransports = tokens.Where(pair => pair.Value > 0).Select(pair => pair.Key).ToHashSet();
        var possibleDestinations = start.AllConnectedToUsingTransports(usableTransports);
        if (possibleDestinations.Count == 0)
        {
            var lastResort = new List<Move>();
            lastResort.Add(new Move(from));
            lastResort.Add(new Move(from));
            return lastResort;
        }

        GameNodeScript randomDestination =
            possibleDestinations.ToList()[UnityEngine.Random.Range(0, possibleDestinations.Count)];
        // Only transports with tickets left are kept; the destination was chosen so one is.
        var transports = start.TransportsBetweenNodes(randomDestination.ID).Where(usableTransports.Contains).ToList();
        
        var finalRes = new List<Move>();
        finalRes.Add(new Move(from));
        // The first usable transport is taken when several link the two nodes.
        finalRes.Add(new Move(randomDestination.ID, transports[0]));
        return finalRes;
    }
}
