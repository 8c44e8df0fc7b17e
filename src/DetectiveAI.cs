using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Detective AI that moves each detective in turn along the shortest path toward the fantom's last
/// revealed position.
/// </summary>
public class DetectiveAI : IDetectives
{
    /*
     * its necessary to set tokens AND starting position before first move !!! NOT OPTIONAL
     */
    private struct Detective
    {
        public int Pos;
        public Dictionary<Transport, int> Tokens;

        /// <summary>
        /// Position 0 marks a detective that has not been placed yet.
        /// </summary>
        public static bool IsDefault(Detective d) => d.Pos.Equals(0);
    }
    private readonly Detective[] detectives;
    private readonly GameGraphScript gameGraph;
    private Move lastMove;
    private readonly HashSet<int> failedAttempts = new();
    private readonly List<Transport> lastUsedTransports;
    private int lastIndex;
    /// <summary>
    /// Until the fantom is seen, detectives head for node 1.
    /// </summary>
    private int lastKnownPos = 1;

    public DetectiveAI(GameGraphScript ggs, int count = 5)
    {
        gameGraph = ggs;
        detectives = new Detective[count];
        lastUsedTransports = new();
    }

    public static DetectiveAI CreateInstance(GameGraphScript ggs)
    {
        return new DetectiveAI(ggs);
    }

    public HashSet<int> AllPositions => new HashSet<int>(detectives.Select(det => det.Pos));

    private Dictionary<Transport, int> CurrentTransports => detectives[lastIndex].Tokens;

    private void SetCurrentNode(int value)
    {
        detectives[lastIndex].Pos = value;
    }

    /// <summary>
    /// Picks a random start in [min, max) not used by detectives before index; loops forever if
    /// those fill the range.
    /// </summary>
    public int StartingPosition(int index, int min, int max)
    {
        HashSet<int> taken = new();
        for (int i = 0; i < index; i++)
        {
            taken.Add(detectives[i].Pos);
        }
        int res = UnityEngine.Random.Range(min, max);
        while(taken.Contains(res))
        {
            res = UnityEngine.Random.Range(min, max);
        }
        return res;
    }

    public void SetTransports(Dictionary<Transport, int> transport)
    {
        for (int i = 0; i < detectives.Length; i++)
        {
            // Each detective gets its own copy so spending tickets does not affect the others.
            detectives[i].Tokens = new Dictionary<Transport, int>(transport);
        }
    }

    public void SetOpponentTransports(Dictionary<Transport, int> transports)
    {
        // Not needed for now
    }

    /// <summary>
    /// Confirms the current detective's move, spends its ticket and passes the turn to the next
    /// detective.
    /// </summary>
    public void PlayIsOK(Move move)
    {
        // after taking a move, update the position of the detective
        SetCurrentNode(move.NewPosition);

        // clear the failed attempts
        failedAttempts.Clear();

        // remove 1 token of the transport at new position
        if (move.ContainsTransport())
        {
            CurrentTransports[move.Tr]--;
        }

        // change the current detective
        lastIndex = (lastIndex + 1) % detectives.Length;
    }

    /// <summary>
    /// A rejected target is excluded from the next path search for this detective.
    /// </summary>
    public void PlayIsNotOK(Move move)
    {
        // put the failed attempt to HashSet
        failedAttempts.Add(move.NewPosition);
    }

    public void OpponentMove(Move move)
    {
        // if move has position => last detected position is that position
        // otherwise, the opponent wants to use transport, therefore we remember that
        if (move.ContainsPosition()) // from null to *
        {
            // A revealed position resets the transports tracked since the last sighting.
            lastKnownPos = move.NewPosition;
            lastUsedTransports.Clear();
        } else if (move.ContainsTransport())
        {
            lastUsedTransports.Add(move.Tr);
        }
    }

    public void FantomTransport(Transport tr)
    {
        lastUsedTransports.Add(tr);
    }

    /// <summary>
    /// Assumes the path starts at the detective's node, so path[1] is the next step; a path shorter
    /// than two entries throws.
    /// </summary>
    private async Task<Move> GetNextMoveAsync(int index, HashSet<int> taken)
    {
        // get the shortest path between the detective and the fantom
        List<Move> path = await gameGraph.ShortestPathAsync(detectives[index].Pos, lastKnownPos, detectives[index].Tokens, taken);
        
        // get the transports between those two nodes
        GameNodeScript currNode = gameGraph.GetNodeByID(detectives[index].Pos);
        HashSet<Transport> transports = currNode.TransportsBetweenNodes(path[1].NewPosition);

        // get the transport with which we can go there
        Transport t = ChooseTransport(transports);

        // return the move
        return new Move(path[1].NewPosition, t);
    }

    /// <summary>
    /// Chooses the transport the current detective holds most of; the first one is taken even at
    /// zero, and a ticket missing from the dictionary throws.
    /// </summary>
    private Transport ChooseTransport(HashSet<Transport> transports)
    {
        int max = 0;
        Transport? res = null;
        foreach(Transport transport in transports)
        {
            if (res == null || CurrentTransports[transport] > max)
            {
                res = transport;
                max = CurrentTransports[transport];
            }
        }
        return (Transport)res;
    }

    public Move GetMove()
    {
        // Blocks the caller until the async move is computed.
        return GetMoveAsync().Result;
    }

    public async Task<Move> GetMoveAsync()
    {
        // An unplaced detective first chooses a start position instead of moving.
        if (Detective.IsDefault(detectives[lastIndex])) // The detective's position can't be 0
        {
            lastMove = new Move(StartingPosition(lastIndex, 1, gameGraph.Nodes.Count + 1));
            return lastMove;
        }

        // positions that can't be used: the failed attempts
        HashSet<int> taken;

        if (failedAttempts.Count > 0)
        {
            taken = new HashSet<int>(failedAttempts);
        } else
        {
            taken = new HashSet<int>();
        }

        // occupied positions by other detectives
        for (int i = 0; i < detectives.Length; i++)
        {
            if (i != lastIndex)
            {
                taken.Add(detectives[i].Pos);
            }
        }

        // get the move
        Move move = await GetNextMoveAsync(lastIndex, taken);

        // store it as the last move
        lastMove = move;
        return move;
    }
}
