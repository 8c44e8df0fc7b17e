/*
 * Lets a human play the fantom. GetMoveAsync resets the inherited moveSelected and waits for a
 * node ID to be supplied, then returns it as a Move with no transport. Every notification method
 * is a no-op.
 */
using System.Threading.Tasks;


public class RealFantom : RealBase, IFantom
{
    public string Name { get; private set; } = "Hrac";
    
    /// <summary>
    /// The graph is accepted only to match the CreateInstance signature and is not stored.
    /// </summary>
    public RealFantom(GameGraphScript gameGraph) { }


    public static RealFantom CreateInstance(GameGraphScript gameGraph)
    {
        return new RealFantom(gameGraph);
    }

    public async Task<Move> GetMoveAsync()
    {
        moveSelected = new TaskCompletionSource<int>();
        int newPos = await moveSelected.Task;
        return new Move(newPos);
    }
    
    public Move GetMove()
    {
        // Blocks until a position is picked.
        return GetMoveAsync().Result;
    }

    public void PlayIsOK(Move move)
    {
        
    }

    public void PlayIsNotOK(Move move)
    {
        
    }

    public void SetTransports(System.Collections.Generic.Dictionary<Transport, int> transports)
    {
        
    }

    public void OpponentMove(Move move)
    {
        
    }

    public void SetOpponentTransports(System.Collections.Generic.Dictionary<Transport, int> transports)
    {
        
    }
}
