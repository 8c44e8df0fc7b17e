using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start runs it: its scenes, its console commands and the stand-in's frames.
/// </summary>
public static class Play
{
    public static readonly string Assets = Application.dataPath + "/StreamingAssets";

    /// <summary>
    /// The shipped config with no AI delay and no animation, so that a game runs in frames.
    /// </summary>
    public static Config Fast(int rows = 18, int columns = 13, float keep = 0.85f)
    {
        Config config = Config.BasicConfig();
        config.game.aiDelays = 0;
        config.game.animationSpeed = 0;
        config.graph.Rows = rows;
        config.graph.Columns = columns;
        config.graph.probOfKeepeingNode = keep;
        return config;
    }

    /// <summary>
    /// Starts the program on the main menu, makes the menu choices and presses Play.
    /// </summary>
    public static GameGraphScript Game(Config config, int fantom = 0, int detectives = 0, string savedMap = null)
    {
        File.WriteAllText(Assets + "/Config/config.json", JsonUtility.ToJson(config));
        Scenes.Register(savedMap);
        Frames(1);
        Do($"choose Fantom {fantom}");
        Do($"choose Detectives {detectives}");
        Do("press Hrát");
        // The game loop starts once the map is drawn and the players are ready.
        Until(() => !string.IsNullOrEmpty(Text("Turn")));
        return Object.FindObjectsOfType<GameGraphScript>().Single();
    }

    /// <summary>
    /// A figure's place: the figure whose label is not a stop's number.
    /// </summary>
    public static Vector3 Figure(string label)
    {
        return Object.FindObjectsOfType<TextMeshPro>()
            .Single(text => text.text == label && text.transform.parent.GetComponent<GameNodeScript>() == null).transform.position;
    }

    /// <summary>
    /// The stops of detectives 1 to 5, 0 for one not yet placed.
    /// </summary>
    public static HashSet<int> Held(GameGraphScript graph)
    {
        return Enumerable.Range(1, 5).Select(i => graph.Nodes.FirstOrDefault(stop => stop.Position.Equals(Figure($"{i}")))?.ID ?? 0).ToHashSet();
    }

    public static void Do(string command)
    {
        Assert.Equal("", Program.Execute(command));
    }

    public static string Look()
    {
        return Program.Execute("look");
    }

    public static string Text(string name)
    {
        return Object.FindObjectsOfType<TextMeshProUGUI>().FirstOrDefault(text => text.gameObject.name == name)?.text;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Frame();
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after the given seconds.
    /// </summary>
    public static void Until(Func<bool> condition, double seconds = 60)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            PlayerLoop.Frame();
        }
    }

    public static bool GameOver()
    {
        return Text("Winner") is "Fantom vyhrál!" or "Detektivové vyhráli!";
    }
}
