/*
 * Computer fantom. Its first move is a random node. After that it looks at every neighbour it
 * still has a ticket for and picks the one farthest, by breadth-first search, from the nearest
 * detective. It tracks its own tickets, each detective's position and tickets, and a turn counter.
 * PlayIsOK must confirm each move, because that is what updates currentNode, tickets and the turn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Random = UnityEngine.Random;


public class FantomAI : IFantom
{
    private struct Detective
    {
        public int Pos;
        public Dictionary<Transport, int> TokensLeft;
    }

    private readonly GameGraphScript gameGraph;
    private Dictionary<Transport, int> currentTransports;
    private readonly Detective[] detectives;
    /// <summary>
    /// Starts at 1, and turn 1 is the random opening placement.
    /// </summary>
    private int turnCounter = 1;
    
    private int currentNode ;
    /// <summary>
    /// Index of the detective whose move OpponentMove receives next, cycling 0 to 4.
    /// </summary>
    private int lastIndex;

    public static FantomAI CreateInstance(GameGraphScript ggs)
    {
        return new FantomAI(ggs);
    }
    
    public FantomAI(GameGraphScript gameGraph)
    {
        this.gameGraph = gameGraph;

        detectives = new Detective[5];
        
        InitDetectives();
    }

    public void PlayIsOK(Move move)
    {
        currentNode = move.NewPosition;
        
        if (move.ContainsTransport())
        {
            // Spends the ticket only once the game has accepted the move.
            currentTransports[move.Tr]--;
        }

        turnCounter++;
    }

    public void PlayIsNotOK(Move move)
    {
        
    }

    private void InitDetectives()
    {
        for (int i = 0; i < detectives.Length; i++)
        {
            detectives[i] = new Detective();
        }
    }
    
    public void SetTransports(Dictionary<Transport, int> transports)
    {
        currentTransports = transports;
    }

    /// <summary>
    /// Each detective gets its own copy, so decrementing one detective's tickets leaves the others
    /// unchanged.
    /// </summary>
    public void SetOpponentTransports(Dictionary<Transport, int> transports)
    {
        for (int i = 0; i < detectives.Length; i++)
        {
            detectives[i].TokensLeft = new Dictionary<Transport, int>(transports);
        }
    }

    public async Task<Move> GetMoveAsync()
    {
        if (turnCounter == 1)
        {
            // The integer overload excludes its upper bound, so this yields a stop ID from 1 to
            // Count.
            int randomNode = Random.Range(1, gameGraph.Nodes.Count + 1);
            return new Move(randomNode);
        }
        
        //pretend to be thinking (a delay of 1 millisecond)
        await Task.Delay(1); 

        GameNodeScript currentNodeScript = gameGraph.GetNodeByID(currentNode);
        Dictionary<Transport, HashSet<GameNodeScript>> connectedNodes = currentNodeScript.ConnectedNodes;

        int maxLen = 0;
        int bestID = currentNode;
        Transport bestTr = Transport.Nothing;

        // Transports with zero tickets are skipped, and so are their neighbours.
        foreach (Transport transport in connectedNodes.Keys)
        {
            if (currentTransports[transport] <= 0)
            {
                continue;
            }

            foreach (GameNodeScript connectedNode in connectedNodes[transport])
            {
                int newLen = await DistanceToNearestDetective(connectedNode.ID);
                // The first candidate is always taken because bestTr is still Nothing. After that,
                // ties go to the later candidate: distances 2, 3, 3 select the second node with
                // distance 3. If no transport has tickets, the move stays on currentNode with
                // Transport.Nothing.
                if (newLen >= maxLen || bestTr == Transport.Nothing)
                {
                    bestID = connectedNode.ID;
                    bestTr = transport;
                    maxLen = newLen;
                }
            }
        }

        return new Move(bestID, bestTr);
    }

    public Move GetMove()
    {
        return GetMoveAsync().Result;
    }

    /// <summary>
    /// Breadth-first search over all edges of any transport, ignoring tickets. It returns the step
    /// count to the nearest detective, 0 if pos holds one, and int.MaxValue if none is reachable.
    /// Every Pos is 0 until OpponentMove assigns it.
    /// </summary>
    private async Task<int> DistanceToNearestDetective(int pos)
    {
        return await Task.Run(() =>
        {
            Queue<(int Position, int Depth)> toExplore = new Queue<(int Position, int Depth)>();
            HashSet<int> visited = new HashSet<int>();

            HashSet<int> detectivesPositions = new HashSet<int>(
                detectives.Select(det => det.Pos));

            // Start exploring from the given position
            toExplore.Enqueue((pos, 0));

            while (toExplore.Count > 0)
            {
                var (currentPosition, currentDepth) = toExplore.Dequeue();

                if (visited.Contains(currentPosition))
                    continue;

                visited.Add(currentPosition);

                // If the position contains a detective, return the depth
                if (detectivesPositions.Contains(currentPosition))
                    return currentDepth;

                // Add connected nodes to the queue with increased depth
                GameNodeScript currentNode = gameGraph.GetNodeByID(currentPosition);
                foreach (GameNodeScript connectedNode in currentNode.AllConnected())
                {
                    toExplore.Enqueue((connectedNode.ID, currentDepth + 1));
                }
            }

            // If no detective is found, return int.MaxValue
            return int.MaxValue;
        });
    }

    /// <summary>
    /// Expects detective moves to arrive in a fixed rotation; after five calls lastIndex is back at
    /// 0. A ticket a detective spends is added to the fantom's own supply.
    /// </summary>
    public void OpponentMove(Move move)
    {
        if (move.ContainsPosition())
        {
            detectives[lastIndex].Pos = move.NewPosition;
        }

        if (move.ContainsTransport())
        {
            detectives[lastIndex].TokensLeft[move.Tr]--;
            currentTransports[move.Tr]++;
        }

        lastIndex = (lastIndex + 1) % detectives.Length;
    }
}
