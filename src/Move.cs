/// <summary>
/// A move to a stop with a transport. Position 0 means no stop, as for a fantom move whose place
/// stays hidden; Transport.Nothing means no ticket is used.
/// </summary>
public struct Move
{
    public int NewPosition { get; }
    public Transport Tr { get; set; }

    public Move(int newPosition) : this(newPosition, Transport.Nothing) { }

    public Move(Transport tr) : this(0, tr) { }

    public Move(int newPosition, Transport tr)
    {
        NewPosition = newPosition;
        Tr = tr;
    }

    public bool ContainsPosition()
    {
        return NewPosition != 0;
    }

    public bool ContainsTransport()
    {
        return Tr != Transport.Nothing;
    }
}
