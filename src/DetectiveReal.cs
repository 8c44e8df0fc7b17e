/*
 * Lets a human play the detectives. GetMoveAsync puts a fresh TaskCompletionSource into the
 * inherited moveSelected and waits until something completes it with a node ID, which becomes a
 * Move. The result, accept and opponent notifications are all ignored.
 */
using System.Collections.Generic;
using System.Threading.Tasks;


public class DetectiveReal : RealBase, IDetectives
{
    private struct Detective
    {
        public int Pos;
        public Dictionary<Transport, int> Transports;
    }

    public DetectiveReal() { }

    /// <summary>
    /// The graph argument is unused; this public static method is found by name when a class is
    /// picked in the detectives dropdown.
    /// </summary>
    public static DetectiveReal CreateInstance(GameGraphScript ggs)
    {
        return new DetectiveReal();
    }

    public Move GetMove()
    {
        // Blocks the calling thread until the awaited node ID arrives.
        return GetMoveAsync().Result;
    }

    public async Task<Move> GetMoveAsync()
    {
        moveSelected = new TaskCompletionSource<int>();
        int newPos = await moveSelected.Task;
        return new Move(newPos);
    }

    public void PlayIsOK(Move move)
    {
        
    }

    public void PlayIsNotOK(Move move)
    {
        
    }

    public void SetTransports(Dictionary<Transport, int> transports)
    {
        
    }

    public void SetOpponentTransports(Dictionary<Transport, int> transports)
    {
        
    }

    public void OpponentMove(Move move)
    {
        
    }
}
