using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Counts the games and wins of each pairing of fantom and detectives classes in a JSON file.
/// </summary>
public class StatsTracker
{
    private readonly string path;
    private Stats stats = new() { pairings = new List<Pairing>() };

    public StatsTracker(string path)
    {
        this.path = path;
    }

    /// <summary>
    /// Without a file, the counts start empty.
    /// </summary>
    public void LoadStats()
    {
        if (File.Exists(path))
            stats = JsonUtility.FromJson<Stats>(File.ReadAllText(path));
    }

    public void UpdateStats(string fantom, string detectives, bool fantomWon, int turns)
    {
        Pairing pairing = stats.pairings.Find(p => p.fantom == fantom && p.detectives == detectives);
        if (pairing == null)
        {
            pairing = new Pairing { fantom = fantom, detectives = detectives };
            stats.pairings.Add(pairing);
        }
        pairing.games++;
        if (fantomWon)
            pairing.fantomWins++;
        else
            pairing.detectivesWins++;
        pairing.turns += turns;
    }

    public void SaveStats()
    {
        File.WriteAllText(path, JsonUtility.ToJson(stats));
    }

    [Serializable]
    public class Stats
    {
        public List<Pairing> pairings;
    }

    /// <summary>
    /// turns adds up the turns of all the pairing's games.
    /// </summary>
    [Serializable]
    public class Pairing
    {
        public string fantom;
        public string detectives;
        public int games;
        public int fantomWins;
        public int detectivesWins;
        public int turns;
    }
}
