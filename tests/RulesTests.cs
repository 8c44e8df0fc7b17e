/*
 * Checks the rules that need no scene. Config.LoadConfigOrBasic writes the defaults to a missing
 * file and reads an edited file back. StatsTracker adds each game to the totals of its fantom and
 * detectives pairing across saving and loading. FantomGameAction equality depends on the moves and
 * their order. Both file tests work in a fresh temporary folder, so the game's own StreamingAssets
 * files are left alone.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no scene: the config file, the stats file and FantomGameAction's equality.
/// </summary>
public class RulesTests
{
    [Fact]
    public void ConfigIsWrittenWithTheDefaultsWhenMissingAndReadBackWhenThere()
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config.json");

        // The file does not exist yet, so the defaults come back and, as the next assertion
        // checks, are written out.
        Config written = Config.LoadConfigOrBasic(file);

        Assert.True(File.Exists(file));
        Assert.Equal(18, written.graph.Rows);
        Assert.Equal(new List<int> { 3, 8, 13, 18, 24 }, written.game.fantomVisibleTurns);
        // Detective tokens are a list of pairs keyed by the transport's int value, and the
        // defaults give 10 cab tickets.
        Assert.Equal(10, written.game.detectiveTokens.Find(pair => pair.Key == (int)Transport.Cab).Value);

        // Both edited values differ from the defaults, so the second load passes only if it read
        // the file rather than the built-in config.
        written.graph.Rows = 4;
        written.game.log = true;
        File.WriteAllText(file, JsonUtility.ToJson(written));
        Config read = Config.LoadConfigOrBasic(file);
        Assert.Equal(4, read.graph.Rows);
        Assert.True(read.game.log);
    }

    [Fact]
    public void StatsCountEachPairingsGamesAndSurviveSavingAndLoading()
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "stats.json");
        StatsTracker first = new(file);
        first.LoadStats();
        first.UpdateStats("FantomAI", "DetectiveAI", true, 25);
        first.SaveStats();

        StatsTracker second = new(file);
        second.LoadStats();
        // Traced: the same pairing now holds 2 games, one fantom win (true) and one detectives win
        // (false), and 25 + 7 = 32 turns. RealFantom gets a separate entry of its own.
        second.UpdateStats("FantomAI", "DetectiveAI", false, 7);
        second.UpdateStats("RealFantom", "DetectiveAI", false, 3);
        second.SaveStats();

        // The file is parsed directly, not through a tracker, so the assertions check what was
        // actually saved.
        List<StatsTracker.Pairing> pairings = JsonUtility.FromJson<StatsTracker.Stats>(File.ReadAllText(file)).pairings;
        Assert.Equal(2, pairings.Count);
        StatsTracker.Pairing ai = pairings.Find(p => p.fantom == "FantomAI");
        Assert.Equal((2, 1, 1, 32), (ai.games, ai.fantomWins, ai.detectivesWins, ai.turns));
        StatsTracker.Pairing real = pairings.Find(p => p.fantom == "RealFantom");
        Assert.Equal((1, 0, 1, 3), (real.games, real.fantomWins, real.detectivesWins, real.turns));
    }

    [Fact]
    public void FantomGameActionsAreEqualOnlyForTheSameMovesInTheSameOrder()
    {
        static FantomGameAction Action(params Move[] moves) => new() { Moves = new List<Move>(moves) };
        FantomGameAction action = Action(new Move(3), new Move(5, Transport.Taxi));

        Assert.True(action.Equals(Action(new Move(3), new Move(5, Transport.Taxi))));
        Assert.Equal(action.GetHashCode(), Action(new Move(3), new Move(5, Transport.Taxi)).GetHashCode());
        // The cast sends this call through Equals(object). The same two moves in reverse order
        // must not be equal.
        Assert.False(action.Equals((object)Action(new Move(5, Transport.Taxi), new Move(3))));
        Assert.False(action.Equals(Action(new Move(3), new Move(5, Transport.Tram))));
        // A shorter list that is a prefix of the moves is not equal either, so the length counts
        // too.
        Assert.False(action.Equals(Action(new Move(3))));
    }
}
