/*
 * The start. The console is the screen, mouse and keyboard: commands come one a line from standard
 * input while the frames run, about sixty a second. End of input or Application.Quit ends it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// The optional argument is a map file that the end menu saved.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register(args.Length > 0 ? File.ReadAllText(args[0]) : null);
        BlockingCollection<string> lines = new();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (PlayerLoop.Frame())
        {
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                if (lines.TryTake(out string line))
                {
                    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (words is ["wait", string text] && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        waitUntil = clock.Elapsed.TotalSeconds + seconds;
                    else
                        Console.Write(ExecuteLogged(line));
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
            }
            Thread.Sleep(15);
        }
    }

    /// <summary>
    /// Runs one command: look, click N, press LABEL, choose DROPDOWN N, hold ACTION X [Y] or
    /// release ACTION. Returns what it shows; one that can't be done now says so.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(' ', words.Skip(1));
        try
        {
            switch (words.FirstOrDefault())
            {
                case "look":
                    return Look();
                case "click" when Find<GameNodeScript>(stop => stop.ID.ToString() == rest) is GameNodeScript stop:
                    stop.gameObject.SendMessage("OnMouseDown");
                    return "";
                case "press" when Find<Button>(button => Label(button) == rest) is Button button:
                    button.onClick.Invoke();
                    return "";
                case "choose" when words.Length == 3 && Find<TMP_Dropdown>(dropdown => dropdown.gameObject.name == words[1]) is TMP_Dropdown dropdown:
                    dropdown.value = int.Parse(words[2]);
                    return "";
                case "hold" when words.Length > 2 && Action(words[1]) is InputAction action:
                    action.Hold(words.Length > 3 ? (object)new Vector2(Number(words[2]), Number(words[3])) : Number(words[2]));
                    return "";
                case "release" when Action(rest) is InputAction action:
                    action.Release();
                    return "";
            }
        }
        catch (Exception e) when (e is FormatException or OverflowException)
        {
        }
        return $"not possible now: {line}\n";
    }

    /// <summary>
    /// An exception in what a command sets off is logged and the game goes on, as in the engine.
    /// </summary>
    private static string ExecuteLogged(string line)
    {
        try
        {
            return Execute(line);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return "";
        }
    }

    /// <summary>
    /// The screen as text: the camera, the active UI texts, buttons and dropdowns (the choice in
    /// brackets), and what is drawn on the map: stops, figures and links.
    /// </summary>
    private static string Look()
    {
        StringBuilder screen = new();
        if (Camera.main is Camera camera)
            screen.AppendLine($"camera at {(Vector2)camera.transform.position} size {camera.orthographicSize:F2}");
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>().Where(text => text.transform.parent?.GetComponent<Button>() == null))
            screen.AppendLine($"text {text.gameObject.name}: {text.text}");
        foreach (Button button in Object.FindObjectsOfType<Button>())
            screen.AppendLine($"button {Label(button)}");
        foreach (TMP_Dropdown dropdown in Object.FindObjectsOfType<TMP_Dropdown>())
            screen.AppendLine($"dropdown {dropdown.gameObject.name}: " + string.Join(", ", dropdown.options.Select((option, i) => i == dropdown.value ? $"[{option}]" : option)));
        GameNodeScript[] stops = Object.FindObjectsOfType<GameNodeScript>();
        foreach (GameNodeScript stop in stops)
        {
            bool highlighted = stop.gameObject.GetComponentsInChildren<SpriteRenderer>().Any(sprite => sprite.gameObject.name == "Highlighter" && sprite.enabled);
            screen.AppendLine($"stop {stop.ID} at {(Vector2)stop.Position}" + (highlighted ? " highlighted" : ""));
        }
        foreach (TextMeshPro label in Object.FindObjectsOfType<TextMeshPro>().Where(label => label.transform.parent?.GetComponent<GameNodeScript>() == null))
            screen.AppendLine($"figure {label.text} at {(Vector2)label.transform.position}");
        foreach (LineRenderer line in Object.FindObjectsOfType<LineRenderer>())
            screen.AppendLine($"link {line.material.mainTexture?.name} {StopAt(stops, line.GetPosition(0))}-{StopAt(stops, line.GetPosition(1))}");
        return screen.ToString();
    }

    private static T Find<T>(Func<T, bool> predicate) where T : Object
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(predicate);
    }

    private static InputAction Action(string name)
    {
        return InputSystem.ListEnabledActions().FirstOrDefault(action => action.name == name);
    }

    private static string Label(Button button)
    {
        return button.GetComponentInChildren<TMP_Text>()?.text;
    }

    private static int? StopAt(GameNodeScript[] stops, Vector3 position)
    {
        return stops.FirstOrDefault(stop => stop.Position.Equals(position))?.ID;
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
