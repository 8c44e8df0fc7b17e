/*
 * Holds a sequence of moves as a value whose equality and hash depend on each move's position and
 * transport, in order.
 */
using System.Collections.Generic;


public struct FantomGameAction
{
    public List<Move> Moves;
    private int _hash;

    public override readonly int GetHashCode()
    {
        // When _hash is 0, the hash is computed from the moves: an empty list gives 17, and each
        // move multiplies by 23 twice.
        if (_hash == 0)
        {
            int hash = 17;
            foreach (var move in Moves)
            {
                hash = hash * 23 + move.NewPosition.GetHashCode();
                hash = hash * 23 + move.Tr.GetHashCode();
            }
            return hash;
        }
        
        return _hash;
    }

    public readonly bool Equals(FantomGameAction other)
    {
        // Lists of different lengths are never equal. Lists with the same moves in a different
        // order are not equal either.
        if (Moves.Count != other.Moves.Count)
            return false;

        for (var i = 0; i < Moves.Count; i++)
        {
            if (Moves[i].NewPosition != other.Moves[i].NewPosition || 
                Moves[i].Tr != other.Moves[i].Tr)
                return false;
        }

        return true;
    }

    public override readonly bool Equals(object obj)
    {
        if (obj is FantomGameAction other)
            return Equals(other);
        return false;
    }
}
