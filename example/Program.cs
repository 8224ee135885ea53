// The start: does the engine's part for the game's scripts. It loads UISplash, steps 30 frames a
// second as fast as the machine goes and turns commands on standard input, one a line, into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start(int seed = 1)
    {
        Host.Reset();
        UnityEngine.Random.InitState(seed);
        Screen.width = 800;
        Screen.height = 480;
        Host.scenes = Scenes.buildOrder;
        Host.build = Scenes.Build;
        Host.Load(Host.scenes[0]);
    }

    public static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case null: break;
            case "wait": Frames(F(1)); break;
            case "tap": Drag(F(1), F(2), F(1), F(2), 0); break;
            case "drag": Drag(F(1), F(2), F(3), F(4), F(5)); break;
            case "click": Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
            case "key": Host.key = Enum.Parse<KeyCode>(w[1]); Frames(0); break;
            case "pause":
            case "resume":
                foreach (var g in Host.SceneObjects.Where(g => g.activeInHierarchy)) g.SendMessage("OnApplicationPause", w[0] == "pause");
                break;
            case "look":
                foreach (var g in Host.SceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy)) Look(g.transform, "");
                break;
            default:
                Console.WriteLine("commands: wait S | tap X Y | drag X1 Y1 X2 Y2 S | click NAME [N] | key Escape | pause | resume | look");
                break;
        }
    }

    /// <summary>Runs the frames of the given seconds, at least one, until the app quits.</summary>
    static void Frames(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds * 30)); i > 0 && !Host.quit; i--) Host.Step();
    }

    /// <summary>Presses at one screen point, moves to the other over the given seconds and releases.</summary>
    static void Drag(float x1, float y1, float x2, float y2, float seconds)
    {
        Host.mousePosition = new Vector3(x1, y1, 0);
        Host.mouseDown = Host.mouseHeld = true;
        Frames(0);
        int n = (int)Math.Round(seconds * 30);
        for (int i = 1; i <= n; i++)
        {
            Host.mousePosition = Vector3.Lerp(new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), (float)i / n);
            Host.mouseHeld = true;
            Frames(0);
        }
        Host.mousePosition = new Vector3(x2, y2, 0);
        Host.mouseUp = true;
        Frames(0);
    }

    static void Click(string name, int n)
    {
        var button = Host.SceneObjects.Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled).ElementAtOrDefault(n - 1);
        if (button == null)
        {
            Console.WriteLine("no active button " + name + " " + n);
            return;
        }
        button.onClick.Invoke();
        Frames(0);
    }

    static void Look(Transform t, string indent)
    {
        var sprite = t.GetComponent<SpriteRenderer>()?.sprite ?? t.GetComponent<Image>()?.sprite;
        Console.WriteLine(indent + t.name + " " + t.position + (sprite == null ? "" : " " + sprite.name));
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Look(t.GetChild(i), indent + "  ");
    }
}
