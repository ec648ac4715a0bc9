using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game: builds its scene, runs the first frame, then turns each typed line into the
/// input a player gives, until the input ends.
/// </summary>
public static class Program
{
    const string Help = "commands: wait S | fart S | attack S | key escape | mouse X Y | click NAME | screen";

    public static void Main()
    {
        var scene = GameScene.Build(Application.persistentDataPath);
        Engine.Step();
        Engine.Print(Help);
        string line;
        while ((line = Console.ReadLine()) != null) Run(scene, line.Trim());
    }

    static bool Number(string[] words, int index, out float value)
    {
        value = 0f;
        // The invariant culture makes 1.5 parse the same in any locale. An index past the end
        // gives false and 0.
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Run(GameScene scene, string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This is parsed for every command. A word that is not a number leaves 0, so wait x waits
        // no time, while a negative value falls through to the help.
        Number(words, 1, out var seconds);
        // The key is the command and its word count: fart 1.5 becomes fart 2, and an empty line
        // becomes a space and 0.
        switch (words.FirstOrDefault() + " " + words.Length)
        {
            case "wait 2" when seconds >= 0f:
                Engine.Run(seconds);
                break;
            case "fart 2" when seconds >= 0f:
                Hold(0, seconds);
                break;
            case "attack 2" when seconds >= 0f:
                Hold(1, seconds);
                break;
            case "key 2" when words[1] == "escape":
                Input.PressKey(KeyCode.Escape);
                Engine.Step();
                break;
            case "mouse 3" when Number(words, 1, out var x) && Number(words, 2, out var y):
                Input.mousePosition = new Vector3(x, y);
                Engine.Step();
                break;
            case "screen 1":
                PrintScreen(scene);
                break;
            default:
                if (words.Length > 1 && words[0] == "click")
                {
                    // The name is the rest of the trimmed line after the word click, so names with
                    // spaces such as Gift Shop work.
                    if (scene.Click(line.Substring(5).Trim())) Engine.Step();
                    else Engine.Print("can click: " + string.Join(", ", scene.Clickable()));
                }
                else Engine.Print(Help);
                break;
        }
    }

    /// <summary>Holds a mouse button down for that many seconds of frames.</summary>
    public static void Hold(int button, float seconds)
    {
        Input.SetMouseButton(button, true);
        Engine.Run(seconds);
        Input.SetMouseButton(button, false);
    }

    static void PrintScreen(GameScene scene)
    {
        Engine.Print("panels: " + string.Join(", ", scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            Engine.Print("text: " + t.name + ": " + t.text);
        foreach (var t in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.text != ""))
            Engine.Print("text: " + t.name + ": " + t.text);
        foreach (var label in Engine.Labels) Engine.Print("label: " + label);
        var gui = scene.gui;
        var p = scene.player;
        Engine.Print(string.Format(CultureInfo.InvariantCulture,
            "score {0} | coins {1} | bank {2} | lives {3} | power {4:0.00}/{5:0.00} | player {6} | gameStarted {7} | gameOver {8}",
            gui.score, gui.coins, gui.coinsInBank, p.life, p.fartPower, p.fartPowerLimit, p.transform.position, gui.gameStarted, gui.gameOver));
    }
}
