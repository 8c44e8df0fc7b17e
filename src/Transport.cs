/// <summary>
/// The ways to travel between stops; Nothing is a move that uses no ticket.
/// </summary>
public enum Transport
{
    Cab,
    Taxi,
    Tram,
    Nothing
}
