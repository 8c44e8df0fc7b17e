using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The computer detectives' path to the fantom's last known stop.
/// </summary>
public class PathTests
{
    /// <summary>
    /// With no cab tickets left, neither a cab link to the target nor, with no route, a random cab
    /// neighbour is taken: from a stop with cab links only, the detective stays.
    /// </summary>
    [Fact]
    public async Task APathNeverTakesATransportWithNoTicketsLeft()
    {
        GameGraphScript graph = Play.Game(Play.Fast(), detectives: 1);
        GameNodeScript from = graph.Nodes.First(stop => stop.Transports.SetEquals(new[] { Transport.Cab }) && stop.ConnectedCount(Transport.Cab) > 0);
        Dictionary<Transport, int> tokens = new() { [Transport.Cab] = 0, [Transport.Taxi] = 5, [Transport.Tram] = 5 };

        int neighbour = from.AllConnectedToTransport(Transport.Cab).First().ID;
        List<Move> path = await graph.ShortestPathAsync(from.ID, neighbour, tokens, new HashSet<int>());
        Assert.DoesNotContain(path.Skip(1), move => move.Tr == Transport.Cab);

        int far = graph.Nodes.First(stop => stop != from && !from.AllConnected().Contains(stop)).ID;
        HashSet<int> taken = graph.Nodes.Select(stop => stop.ID).Where(id => id != from.ID && id != far).ToHashSet();
        path = await graph.ShortestPathAsync(from.ID, far, tokens, taken);
        Assert.Equal(new[] { from.ID, from.ID }, path.Select(move => move.NewPosition));
    }
}
