using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Computer players' first moves: stops are numbered 1 to Nodes.Count, and 0 means unplaced.
/// </summary>
public class FirstMovesTests
{
    [Fact]
    public async Task ComputerPlayersStartOnStopsFromTheFirstToTheLast()
    {
        GameGraphScript graph = Play.Game(Play.Fast(rows: 3, columns: 3, keep: 1), detectives: 1);
        Assert.Equal(9, graph.Nodes.Count);

        HashSet<int> fantomStarts = new();
        HashSet<int> detectiveStarts = new();
        for (int i = 0; i < 300; i++)
        {
            fantomStarts.Add((await FantomAI.CreateInstance(graph).GetMoveAsync()).NewPosition);
            detectiveStarts.Add((await DetectiveAI.CreateInstance(graph).GetMoveAsync()).NewPosition);
        }

        Assert.Equal(Enumerable.Range(1, 9), fantomStarts.Order());
        Assert.Equal(Enumerable.Range(1, 9), detectiveStarts.Order());
    }

    /// <summary>
    /// A start on a stop a detective holds is refused: a human fantom is asked again, and a computer
    /// fantom, whose random start is a detective's stop in five games of nine on nine stops, gets a
    /// free stop and plays on.
    /// </summary>
    [Fact]
    public void AStartOnADetectivesStopIsRefused()
    {
        GameGraphScript graph = Play.Game(Play.Fast(), fantom: 1);
        Play.Until(() => Play.Text("Turn").EndsWith("Fantom"));
        HashSet<int> held = Play.Held(graph);
        Play.Do($"click {held.First()}");
        Play.Frames(10);
        Assert.False(Play.GameOver());
        Assert.EndsWith("Fantom", Play.Text("Turn"));
        Play.Do($"click {graph.Nodes.First(stop => !held.Contains(stop.ID)).ID}");
        Play.Until(() => Play.Text("Turn").EndsWith("Detektiv 1"));

        for (int game = 0; game < 8; game++)
        {
            Config config = Play.Fast(rows: 3, columns: 3, keep: 1);
            config.game.numberOfTurns = 2;
            Play.Game(config);
            Play.Until(Play.GameOver, 10);
        }
    }
}
