using System.Collections.Generic;
using System.Threading.Tasks;

public interface IPlayerBase<MapType, NodeType> where MapType : IMap<NodeType> where NodeType : INode
{
    /// <summary>
    /// Called when the move is OK
    /// </summary>
    /// <param name="lastMove">The Move that was OK</param>
    void PlayIsOK(Move lastMove);

    /// <summary>
    /// Called when the move is NOT OK
    /// </summary>
    /// <param name="lastMove">The Move that was NOT OK</param>
    void PlayIsNotOK(Move lastMove);

    /// <summary>
    /// Method to determine the next move
    /// </summary>
    /// <returns>Move to specific INode</returns>
    Move GetMove();

    /// <summary>
    /// Method to determine the next move, (asynchronously for Humans)
    /// </summary>
    /// <returns>Move to specific INode</returns>
    Task<Move> GetMoveAsync();

    /// <summary>
    /// Function to set the transports
    /// </summary>
    /// <param name="transports">Dictionary with tokens of Transport</param>
    void SetTransports(Dictionary<Transport, int> transports);

    /// <summary>
    /// Function to set the transports of the opponent
    /// </summary>
    /// <param name="transports">Dictionary with tokens of Transport</param>
    void SetOpponentTransports(Dictionary<Transport, int> transports);

    /// <summary>
    /// Function to notify about the opponents next move
    /// </summary>
    /// <param name="move">The move, that the opponent had taken</param>
    void OpponentMove(Move move);
}


/// <summary>
/// Base for players who pick moves by clicking a node.
/// </summary>
public abstract class RealBase
{
    /// <summary>
    /// A pending move request; a click completes it with the clicked node ID.
    /// </summary>
    protected TaskCompletionSource<int> moveSelected;

    public void NodeClicked(int id)
    {
        // Clicks are ignored when no move is awaited or one was already chosen, since SetResult on
        // a completed task would throw.
        if (moveSelected != null && !moveSelected.Task.IsCompleted)
        {
            moveSelected.SetResult(id);
        }
    }
}
