/*
 * Drives the game's three scenes end to end through Play. Each test writes a config, starts a game
 * from the main menu, then issues console commands such as click, press and hold, and runs frames
 * until the on-screen texts show the expected state. The Turn text reads "Kolo: N\nHraje: player",
 * with ", Fantom se ukáže" after N on a reveal round, and tests wait on its ending to know whose
 * move it is. The checks cover map generation and saving, refused moves, panels, the camera, the
 * menus and the files a finished computer game writes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The jobs of the three scenes, played through the start's console and the stand-in's frames.
/// </summary>
public class ScenesTests
{
    private static string TurnText => Play.Text("Turn");

    /// <summary>
    /// Each look line ending in " highlighted" has the stop ID as its second word. The IDs are
    /// sorted so they compare with a sorted neighbour list.
    /// </summary>
    private static List<int> Highlighted()
    {
        return Play.Look().Split('\n').Where(line => line.EndsWith(" highlighted"))
            .Select(line => int.Parse(line.Split(' ')[1])).OrderBy(id => id).ToList();
    }

    /// <summary>
    /// A human places the five detectives on stops 1 to 5 and the computer fantom moves.
    /// </summary>
    private static GameGraphScript PlaceHumanDetectives(Config config)
    {
        GameGraphScript graph = Play.Game(config, detectives: 1);
        for (int id = 1; id <= 5; id++)
        {
            // The wait comes first, so each click id places detective id: stop 1 for detective 1
            // up to stop 5 for detective 5.
            Play.Until(() => TurnText.EndsWith($"Detektiv {id}"));
            Play.Do($"click {id}");
        }
        // Waits until the fantom has had its turn and round 1 hands the move back to detective 1.
        Play.Until(() => TurnText == "Kolo: 1\nHraje: Detektiv 1");
        return graph;
    }

    [Fact]
    public void MenuChoicesSetThePlayersAndPlayOpensTheGame()
    {
        Play.Game(Play.Fast(), fantom: 1, detectives: 0);

        // Pressing Play opened the game scene, build index 1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Computer detectives take their places, then the game waits for the human fantom.
        Play.Until(() => TurnText == "Kolo: 1, Fantom se ukáže\nHraje: Fantom" || TurnText == "Kolo: 1\nHraje: Fantom");
        // Thirty more frames show that the game keeps waiting on the human fantom rather than
        // moving for it.
        Play.Frames(30);
        Assert.EndsWith("Hraje: Fantom", TurnText);
        // All five detective figures stand on stops: the stop positions and the figure positions
        // share five points.
        Assert.Equal(5, Object.FindObjectsOfType<GameNodeScript>().Select(stop => stop.Position).Intersect(
            Enumerable.Range(1, 5).Select(i => Play.Figure($"{i}"))).Count());
    }

    [Fact]
    public void AGeneratedMapNumbersItsStopsAndLinksThemBothWaysWithCabEverywhere()
    {
        GameGraphScript graph = Play.Game(Play.Fast(), detectives: 1);

        // The IDs run from 1 to Count in list order, with no gaps.
        Assert.Equal(Enumerable.Range(1, graph.Nodes.Count), graph.Nodes.Select(stop => stop.ID));
        Assert.All(graph.Nodes, stop => Assert.Contains(Transport.Cab, stop.Transports));
        int links = 0;
        foreach (GameNodeScript stop in graph.Nodes)
        {
            foreach (Transport tr in stop.Transports)
            {
                // Every link must be seen from both ends with the same transport.
                Assert.All(stop.AllConnectedToTransport(tr), other => Assert.True(other.ConnectedTo(tr, stop.ID)));
                links += stop.ConnectedCount(tr);
            }
        }
        Assert.True(links > 0);
        // Each link is counted once from each end, so halving gives the number of link lines. For
        // example, a single cab link between stops 1 and 2 adds 2 here and prints one line.
        Assert.Equal(links / 2, Play.Look().Split('\n').Count(line => line.StartsWith("link ")));
    }

    [Fact]
    public void ASavedMapLoadsBackWithTheSameStopsAndLinks()
    {
        GameGraphScript graph = Play.Game(Play.Fast(), detectives: 1);
        // Saved where a comma is the decimal sign, loaded here.
        CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
        string saved = NodeConverter.ListToJson(graph.Nodes);
        // The culture is restored at once, so only the saving runs under the comma culture and the
        // loading below runs invariant.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Sorted stop and link lines, so the comparison ignores listing order.
        string[] before = Play.Look().Split('\n').Where(line => line.StartsWith("stop ") || line.StartsWith("link ")).Order().ToArray();

        // The saved JSON takes the place of a generated map in the new game.
        Play.Game(Play.Fast(), detectives: 1, savedMap: saved);

        string[] after = Play.Look().Split('\n').Where(line => line.StartsWith("stop ") || line.StartsWith("link ")).Order().ToArray();
        Assert.Equal(before, after);
    }

    [Fact]
    public void AComputerGameEndsWithTheWinnerTheStatsAndTheLog()
    {
        string stats = Play.Assets + "/Stats/stats.json";
        // Deleted first, so the single pairing read below can only come from this game.
        File.Delete(stats);
        // The logs present beforehand, so the one new file this game adds can be picked out with
        // Except.
        string[] logs = Directory.GetFiles(Play.Assets + "/Logs");

        Config config = Play.Fast();
        config.game.log = true;
        // Both menu choices are left at 0, which gives the FantomAI against DetectiveAI pairing
        // checked below.
        Play.Game(config);
        Play.Until(Play.GameOver);

        Assert.Contains("button Konec", Play.Look());
        StatsTracker.Pairing pairing = JsonUtility.FromJson<StatsTracker.Stats>(File.ReadAllText(stats)).pairings.Single();
        Assert.Equal(("FantomAI", "DetectiveAI", 1), (pairing.fantom, pairing.detectives, pairing.games));
        // fantomWins is 1 exactly when the Winner text names the fantom.
        Assert.Equal(Play.Text("Winner") == "Fantom vyhrál!" ? 1 : 0, pairing.fantomWins);
        string log = File.ReadAllText(Directory.GetFiles(Play.Assets + "/Logs").Except(logs).Single());
        // The fantom's first move starts from 0, the unplaced position.
        Assert.Contains("Turn 1: Fantom moved 0->", log);
        Assert.Contains("Game over", log);
    }

    /// <summary>
    /// Detective 5 catches the human fantom on the move that ends the last round: the detectives win.
    /// </summary>
    [Fact]
    public void ACatchOnTheLastMoveIsTheDetectivesWin()
    {
        Config config = Play.Fast();
        // One round only, so detective 5's move is the last of the game.
        config.game.numberOfTurns = 1;
        GameGraphScript graph = Play.Game(config, fantom: 1, detectives: 1);
        // Five pairs of stops linked by cab: a detective's start and move; the last move is onto the fantom.
        List<int> used = new();
        List<(int start, int next)> pairs = new();
        // Where is lazy, so pairs.Count and used are rechecked as the loop adds pairs. A stop
        // taken earlier as a target is skipped, and the pairs stay disjoint up to five.
        foreach (GameNodeScript stop in graph.Nodes.Where(stop => pairs.Count < 5 && !used.Contains(stop.ID)))
        {
            GameNodeScript next = stop.AllConnectedToTransport(Transport.Cab).FirstOrDefault(other => !used.Contains(other.ID));
            // A stop whose cab neighbours are all used yields no pair.
            if (next == null)
                continue;
            used.AddRange(new[] { stop.ID, next.ID });
            pairs.Add((stop.ID, next.ID));
        }

        string[] turns = { "Detektiv 1", "Detektiv 2", "Detektiv 3", "Detektiv 4", "Detektiv 5", "Fantom" };
        // Eleven clicks: the five starts for detectives 1 to 5, then the fantom's start on pair
        // 5's target, then each detective's move. Through i % 6, click 5 falls to the fantom and
        // clicks 6 to 10 go back to detectives 1 to 5, so detective 5 moves last onto the fantom.
        int[] clicks = pairs.Select(pair => pair.start).Append(pairs[4].next).Concat(pairs.Select(pair => pair.next)).ToArray();
        for (int i = 0; i < clicks.Length; i++)
        {
            Play.Until(() => TurnText.EndsWith(turns[i % 6]));
            Play.Do($"click {clicks[i]}");
        }

        Play.Until(Play.GameOver);
        Assert.Equal("Detektivové vyhráli!", Play.Text("Winner"));
    }

    [Fact]
    public void AHumanDetectiveMovesByClicksAndAStopItCannotReachIsRefused()
    {
        GameGraphScript graph = Play.Game(Play.Fast(), detectives: 1);
        // Detective 1 starts on stop 7.
        Play.Do("click 7");
        Play.Until(() => TurnText.EndsWith("Detektiv 2"));
        // A couple of frames let the figure be placed before its position is read.
        Play.Frames(2);
        Assert.Equal(graph.GetNodeByID(7).Position, Play.Figure("1"));

        // A stop another detective holds is refused, for a start as for a move.
        Play.Do("click 7");
        Play.Frames(5);
        Assert.EndsWith("Detektiv 2", TurnText);
        // Detective 2's figure still stands where it was before any placement, and it is still
        // detective 2's turn.
        Assert.Equal(new Vector3(-50, -50, 0), Play.Figure("2"));
        // Detectives 2 to 5 start on stops 1 to 4. Click id places detective id + 1, so the wait
        // is for detective id + 2, and after click 4 no further detective turn comes.
        for (int id = 1; id <= 4; id++)
        {
            Play.Do($"click {id}");
            if (id < 4)
                Play.Until(() => TurnText.EndsWith($"Detektiv {id + 2}"));
        }
        // Round 1 begins at detective 1 again once the computer fantom has started.
        Play.Until(() => TurnText == "Kolo: 1\nHraje: Detektiv 1");

        HashSet<int> held = new() { 7, 1, 2, 3, 4 };
        GameNodeScript from = graph.GetNodeByID(7);
        // The first free stop that has no cab link from stop 7.
        int unreachable = graph.Nodes.First(stop => !held.Contains(stop.ID) && !from.ConnectedTo(Transport.Cab, stop.ID)).ID;
        Play.Do($"click {unreachable}");
        Play.Frames(5);
        Assert.EndsWith("Detektiv 1", TurnText);
        // The refused click leaves detective 1 on stop 7 and still on turn.
        Assert.Equal(from.Position, Play.Figure("1"));

        GameNodeScript reachable = from.AllConnectedToTransport(Transport.Cab).First(stop => !held.Contains(stop.ID));
        Play.Do($"click {reachable.ID}");
        // Waits for the turn to pass, or for the game to end if this move ends it.
        Play.Until(() => !TurnText.EndsWith("Detektiv 1") || Play.GameOver());
        Play.Frames(2);
        Assert.Equal(reachable.Position, Play.Figure("1"));
    }

    [Fact]
    public void ATransportButtonHighlightsTheStopsThatTransportReaches()
    {
        GameGraphScript graph = PlaceHumanDetectives(Play.Fast());
        GameNodeScript from = graph.GetNodeByID(1);

        // With no button pressed yet, the highlighted stops are the cab neighbours of stop 1,
        // where detective 1 stands.
        Assert.Equal(from.AllConnectedToTransport(Transport.Cab).Select(stop => stop.ID).Order(), Highlighted());
        Play.Do("press Taxi");
        Assert.Equal(from.AllConnectedToTransport(Transport.Taxi).Select(stop => stop.ID).Order(), Highlighted());
        Play.Do("press Tramvaj");
        Assert.Equal(from.AllConnectedToTransport(Transport.Tram).Select(stop => stop.ID).Order(), Highlighted());
    }

    [Fact]
    public void TheHistoryShowsEachFantomMoveAndItsStopOnlyOnRevealTurns()
    {
        Config config = Play.Fast();
        // Only round 2 reveals the fantom.
        config.game.fantomVisibleTurns = new List<int> { 2 };
        GameGraphScript graph = Play.Game(config, fantom: 1);
        Play.Until(() => TurnText.EndsWith("Fantom"));
        // The fantom starts where no detective can reach it in one move.
        HashSet<int> held = Play.Held(graph);
        // A cab neighbour is also required, so the fantom has a cab move available in round 2.
        GameNodeScript start = graph.Nodes.First(stop => !held.Contains(stop.ID)
            && !stop.AllConnected().Any(other => held.Contains(other.ID)) && stop.AllConnectedToTransport(Transport.Cab).Count > 0);
        Play.Do($"click {start.ID}");
        Play.Until(() => TurnText == "Kolo: 2, Fantom se ukáže\nHraje: Fantom");
        // Read again because the detectives moved during round 1.
        held = Play.Held(graph);
        GameNodeScript next = start.AllConnectedToTransport(Transport.Cab).First(stop => !held.Contains(stop.ID));
        Play.Do($"click {next.ID}");
        Play.Until(() => !TurnText.EndsWith("Fantom"));

        Play.Do("press Historie");
        List<string[]> rows = Object.FindObjectsOfType<HistoryItemScript>()
            .Select(row => row.gameObject.GetComponentsInChildren<TextMeshProUGUI>().Select(text => text.text).ToArray()).ToList();
        // Twenty-four rows are listed, though only two rounds were played.
        Assert.Equal(24, rows.Count);
        // Round 1 shows no stop but does show something in the third column.
        Assert.Equal(new[] { "1", "" }, rows[0][..2]);
        Assert.NotEqual("", rows[0][2]);
        // On the reveal round the stop is shown together with the cab transport it was reached by.
        Assert.Equal(new[] { "2", $"{next.ID}", "Drožka" }, rows[1]);
        Assert.Equal(new[] { "3", "", "" }, rows[2]);
        // The reveal round's number is red and an ordinary round's number is white.
        Assert.Equal(Color.red, Object.FindObjectsOfType<TextMeshProUGUI>().Single(text => text.gameObject.name == "Kolo" && text.text == "2").color);
        Assert.Equal(Color.white, Object.FindObjectsOfType<TextMeshProUGUI>().Single(text => text.gameObject.name == "Kolo" && text.text == "3").color);
        // The button toggles, so a second press removes every row.
        Play.Do("press Historie");
        Assert.Empty(Object.FindObjectsOfType<HistoryItemScript>());
    }

    [Fact]
    public void TheTicketsPanelListsEveryPlayersTicketsAndFollowsTheGame()
    {
        Play.Game(Play.Fast());
        Play.Do("press Jízdenky");
        // After one press no tickets text is listed, and the second press brings it up.
        Assert.DoesNotContain("text Tokens", Play.Look());

        Play.Do("press Jízdenky");
        string tickets = Play.Text("Tokens");
        string[] lines = tickets.TrimEnd('\n').Split('\n');
        // Six lines: the fantom first, then detectives 1 to 5.
        Assert.Equal(6, lines.Length);
        Assert.StartsWith("Fantom: Drožka ", lines[0]);
        Assert.StartsWith("Detektiv 5: Drožka ", lines[5]);
        // Waits for the text to change while the computer players keep playing.
        Play.Until(() => Play.Text("Tokens") != tickets);
    }

    [Fact]
    public void TheFantomButtonHidesAndShowsTheFantom()
    {
        Play.Game(Play.Fast());
        Assert.Contains("figure Fantom", Play.Look());
        Play.Do("press Fantom");
        Assert.DoesNotContain("figure Fantom", Play.Look());
        Play.Do("press Fantom");
        Assert.Contains("figure Fantom", Play.Look());
    }

    [Fact]
    public void TheCameraPansAndZoomsWithinItsLimits()
    {
        Play.Game(Play.Fast(), detectives: 1);
        Camera camera = Camera.main;
        Play.Frames(1);
        Vector3 start = camera.transform.position;
        // The camera starts at x 40, y 15 with size 40, the zoomed-out limit reached again below.
        Assert.Equal((40f, 15f, 40f), (start.x, start.y, camera.orthographicSize));

        Play.Do("hold Move 1 0");
        // The held pan input must move x past start + 1.
        Play.Until(() => camera.transform.position.x > start.x + 1);
        Play.Do("release Move");
        Play.Frames(1);
        float x = camera.transform.position.x;
        // One frame after the release, then five more with x and y unchanged, so panning stops
        // when the input is released.
        Play.Frames(5);
        Assert.Equal((x, start.y), (camera.transform.position.x, camera.transform.position.y));

        Play.Do("hold Zoom 1000");
        // A large zoom input stops at size 4, and five more frames show that the size stays at the
        // limit.
        Play.Until(() => camera.orthographicSize == 4f);
        Play.Frames(5);
        Assert.Equal(4f, camera.orthographicSize);
        Play.Do("hold Zoom -1000");
        // The opposite input reaches the other limit, 40.
        Play.Until(() => camera.orthographicSize == 40f);
        Play.Do("release Zoom");
        Play.Frames(5);
        Assert.Equal(40f, camera.orthographicSize);
    }

    [Fact]
    public void TheQuitMenuOpensClosesAndQuits()
    {
        Play.Game(Play.Fast(), detectives: 1);
        Assert.DoesNotContain("button Odejít", Play.Look());
        Play.Do("press Menu");
        Assert.Contains("button Pokračovat", Play.Look());
        Play.Do("press Pokračovat");
        Assert.DoesNotContain("button Odejít", Play.Look());

        Play.Do("press Menu");
        Play.Do("press Odejít");
        // After Odejít the next frame reports that the application is quitting.
        Assert.False(PlayerLoop.Frame());
    }

    [Fact]
    public void TheEndMenuSavesTheMapAndGoesBackToTheMainMenu()
    {
        Config config = Play.Fast();
        config.game.numberOfTurns = 1;
        GameGraphScript graph = Play.Game(config);
        Play.Until(Play.GameOver);
        // The map text is taken while the game scene is still loaded, for comparison with the file
        // saved from the end menu.
        string map = NodeConverter.ListToJson(graph.Nodes);
        string[] maps = Directory.GetFiles(Play.Assets + "/Maps");

        Play.Do("press Konec");
        // Konec opens scene 2 on the next frame.
        Play.Frames(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Play.Do("press Uložit");
        // Uložit adds exactly one file in Maps, holding the graph's JSON.
        Assert.Equal(map, File.ReadAllText(Directory.GetFiles(Play.Assets + "/Maps").Except(maps).Single()));

        Play.Do("press Menu");
        Play.Frames(1);
        // Menu goes back to scene 0, the main menu with its dropdowns.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("dropdown Detectives", Play.Look());
    }
}
