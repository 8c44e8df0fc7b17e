/*
 * Holds the graph, camera and game-rule settings in one serializable struct, which JsonUtility
 * reads from and writes to JSON. BasicConfig supplies built-in defaults. LoadConfigOrBasic writes
 * those defaults to the given file when it is absent and then reads the file back, so edits to the
 * file take effect on the next load. Token counts are kept as lists of key–value pairs whose key
 * is the Transport cast to int, since JsonUtility does not serialize dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

[Serializable]
public struct Config
{
    public GraphConfig graph;
    public CameraConfig camera;
    public GameConfig game;

    public static Config BasicConfig()
    {
        return new Config
        {
            graph = new GraphConfig
            {
                Rows = 18,
                Columns = 13,
                probOfKeepeingNode = 0.85f,
                probTaxi = 0.2f,
                probTram = 0.1f
            },
            camera = new CameraConfig
            {
                moveSpeed = 10f,
                zoomSpeed = 1f,
                minZoomDistance = 4f,
                maxZoomDistance = 40f
            },
            game = new GameConfig
            {
                fantomVisibleTurns = new List<int> { 3, 8, 13, 18, 24 },
                fantomTokens = new()
                {
                    new() { Key = (int)Transport.Cab, Value = 2 },
                    new() { Key = (int)Transport.Taxi, Value = 2 },
                    new() { Key = (int)Transport.Tram, Value = 2 }
                },
                detectiveTokens = new()
                {
                    new() { Key = (int)Transport.Cab, Value = 10 },
                    new() { Key = (int)Transport.Taxi, Value = 8 },
                    new() { Key = (int)Transport.Tram, Value = 8 }
                },
                aiDelays = 1000,
                animationSpeed = 1,
                numberOfTurns = 24,
                log = false
            }
        };
    }

    public static Config LoadConfig(string file)
    {
        // File.ReadAllText throws if the file is missing, and fields absent from the JSON keep
        // their default values.
        return JsonUtility.FromJson<Config>(File.ReadAllText(file));
    }

    public static Config LoadConfigOrBasic(string file)
    {
        if (!File.Exists(file))
        {
            // The defaults are written first and then reloaded from disk, so the returned values
            // come from the file.
            SaveBasicConfig(file);
        }
        return LoadConfig(file);
    }

    public static void SaveBasicConfig(string filePath)
    {
        string json = JsonUtility.ToJson(BasicConfig());
        File.WriteAllText(filePath, json);
    }


    [Serializable]
    public struct GraphConfig
    {
        public int Rows;
        public int Columns;
        public float probOfKeepeingNode;
        public float probTaxi;
        public float probTram;
    }

    [Serializable]
    public struct CameraConfig
    {
        public float moveSpeed;
        public float zoomSpeed;
        public float minZoomDistance;
        public float maxZoomDistance;
    }

    [Serializable]
    public struct EnumIntPair
    {
        public int Key;
        public int Value;
    }

    [Serializable]
    public struct GameConfig
    {
        public List<int> fantomVisibleTurns;

        public List<EnumIntPair> fantomTokens;
        public List<EnumIntPair> detectiveTokens;

        public int aiDelays;
        public int animationSpeed;
        public int numberOfTurns;
        public bool log;
    }
}
