// The start: boots the engine stand-in, creates the game's start object, loads the menu, then runs typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Boot("player.prefs");
        // Unity seeds its random source anew at each launch; the tests keep Host.Reset's fixed seed.
        UnityEngine.Random.seed = Environment.TickCount;
        Console.WriteLine("scene " + Application.loadedLevelName + " (type a command, or quit)");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = Run(line);
            if (answer == null)
            {
                break;
            }
            Console.WriteLine(answer);
        }
        // Quitting destroys the scene, as Unity does, so what the game saves in OnDestroy reaches the file.
        Host.Reset(null);
    }

    /// <summary>Resets the world with that PlayerPrefs file, creates GameManager's object, loads the menu and runs
    /// the menu's first frame (its scripts start and open the first screen).</summary>
    public static void Boot(string prefsFile)
    {
        Host.Reset(prefsFile);
        new GameObject("GameManager").AddComponent<GameManager>();
        Host.LoadScene(GameManager.MainMenuScene);
        Host.Step();
    }

    /// <summary>Runs one typed command and says what it did; null for quit.</summary>
    public static string Run(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0)
        {
            return "";
        }
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "quit":
                return null;
            case "tap":
                return Host.Tap(Unquote(rest)) ? "tapped " + Unquote(rest) : "no " + Unquote(rest);
            case "aim":
                if (!Host.Aim(Unquote(rest)))
                {
                    return "no " + Unquote(rest);
                }
                Host.Press();
                return "aimed at " + Unquote(rest) + " and pressed";
            case "touch":
                return words.Count == 3 && Host.Touch(words[1], words[2]) ? words[1] + " touched " + words[2] : "no such pair: " + rest;
            case "move":
                if (words.Count == 5 && TryFloat(words[2], out float x) && TryFloat(words[3], out float y) && TryFloat(words[4], out float z))
                {
                    return Host.Move(words[1], new Vector3(x, y, z)) ? "moved " + words[1] : "no " + words[1];
                }
                return "usage: move PATH X Y Z";
            case "event":
                if (words.Count == 3)
                {
                    return Host.AnimationEvent(words[1], words[2]) ? "event " + words[2] + " on " + words[1] : "no animator on " + words[1];
                }
                return "usage: event PATH FUNCTION";
            case "type":
                if (words.Count >= 3)
                {
                    return Host.Type(words[1], string.Join(" ", words.GetRange(2, words.Count - 2))) ? "typed into " + words[1] : "no input " + words[1];
                }
                return "usage: type PATH TEXT";
            case "wait":
                if (words.Count == 2 && TryFloat(words[1], out float seconds))
                {
                    Host.Wait(seconds);
                    return "waited " + words[1] + " s, scene " + Application.loadedLevelName;
                }
                return "usage: wait SECONDS";
            case "screen":
                return Host.Screen();
            default:
                return "unknown command " + words[0] + " (tap, aim, touch, move, event, type, wait, screen, quit)";
        }
    }

    private static bool TryFloat(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static string Unquote(string text)
    {
        return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
    }

    /// <summary>Words split on spaces; a "quoted path" keeps its spaces.</summary>
    private static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false;
        foreach (char c in line.Trim() + " ")
        {
            if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ' ' && !quoted)
            {
                if (word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
            }
            else
            {
                word.Append(c);
            }
        }
        return words;
    }
}
