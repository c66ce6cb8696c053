// Does the engine's part for the game's scripts: the screen, the scenes built from their components,
// 1/30 s frames, and touches read from standard input, one command a line, one status line a command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
    const float Step = 1f / 30;
    const string Usage = "usage: wait N | tap X Y | drag X Y DX DY";

    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.width = 1280;
        Screen.height = 800;
        Host.scenes["StartUp"] = StartUp;
        Host.scenes["MainMenu"] = MainMenu;
        for (int i = 1; i <= 15; i++)
            Host.scenes["Level " + i] = Level;
        Application.LoadLevel("StartUp");
        Host.Frame(Step);
    }

    public static string Run(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        switch (w.FirstOrDefault())
        {
            case "wait" when n.Length == 1 && numbers:
                for (int i = 0; i < n[0]; i++) Host.Frame(Step);
                break;
            case "tap" when n.Length == 2 && numbers:
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), phase = TouchPhase.Began });
                break;
            case "drag" when n.Length == 4 && numbers:
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), deltaPosition = new Vector2(n[2], n[3]), deltaTime = Step, phase = TouchPhase.Moved });
                break;
            default:
                return Usage;
        }
        return Status();
    }

    static string F(float f) => f.ToString("0.00");
    static string V(Vector3 v) => $"({F(v.x)},{F(v.y)},{F(v.z)})";

    static string Status()
    {
        var gui = new List<string>();
        List<string> d = GUI.drawn;
        for (int i = 0, j; i < d.Count; i = j)
        {
            for (j = i; j < d.Count && d[j] == d[i]; j++) { }
            gui.Add(j - i > 1 ? d[i] + "*" + (j - i) : d[i]);
        }
        return $"scene={Host.scene} gui=[{string.Join(",", gui)}]";
    }

    public static GameObject Find(string name) => Host.objects.Find(o => o && o.name == name);

    public static void StartUp()
    {
        new GameObject("startUp", typeof(startUpScript));
    }

    public static void MainMenu()
    {
    }

    public static void Level()
    {
    }
}
