/*
 * Two implementations of the game's logging interface: one discards every message, the other
 * appends timestamped lines to a text file. FileLogger creates the file if it is missing, records
 * a start line, and then reopens the file in append mode for each write under a lock.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class EmptyLogger : IGameLogger
{
    public void LogTurn(int turn, string msg) { }
    public void LogError(string msg) { }
    public void LogInfo(string msg) { }
}

public class FileLogger : IGameLogger, IDisposable
{
    /// <summary>
    /// Static, so every FileLogger instance, even one with a different path, serialises its writes
    /// through this one lock.
    /// </summary>
    private static readonly object fileLock = new();
    private readonly string filePath;

    public FileLogger(string path)
    {
        filePath = path;
        if (!File.Exists(filePath))
        {
            using var sw = File.CreateText(filePath);
        }
        WriteLine($"[{DateTime.Now}] Game starts");
    }

    public void LogTurn(int turn, string msg)
    {
        WriteLine($"[{DateTime.Now}] Turn {turn}: {msg}");
    }

    public void LogError(string msg)
    {
        WriteLine($"[{DateTime.Now}] Error: {msg}");
    }

    public void LogInfo(string msg)
    {
        WriteLine($"[{DateTime.Now}] Info: {msg}");
    }

    public void WriteLine(string msg)
    {
        lock (fileLock)
        {
            using StreamWriter sw = File.AppendText(filePath);
            sw.WriteLine(msg);
        }
    }

    public void Write(string msg)
    {
        lock (fileLock)
        {
            using StreamWriter sw = File.AppendText(filePath);
            sw.Write(msg);
        }
    }

    public void Dispose()
    {
    }
}
