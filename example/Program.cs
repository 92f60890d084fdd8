// The program's start: plays the game in the engine stand-in, frame by frame, and takes the
// player's mouse as commands, one a line: click TAG, press TAG (and hold), release, wait SECONDS.
// After each command it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Length of one simulated frame in seconds; every command advances time in whole frames of
    /// this size.
    /// </summary>
    public const float Frame = 0.01f;

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen() + Environment.NewLine);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.WriteLine(Screen() + Environment.NewLine);
        }
    }

    public static void Start()
    {
        Levels.Register();
        Player.Load("loading");
        // Ten frames (0.1 / 0.01) run before the first screen is printed.
        Wait(0.1f);
    }

    public static void Do(string command)
    {
        // The argument is kept only when the line has exactly two words, so "click a b" gets a
        // null tag.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var argument = words.Length == 2 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case "click":
                // The button is released only if something was actually pressed, so a click on a
                // missing tag leaves no release behind.
                if (Press(argument))
                    Release();
                break;
            case "press":
                Press(argument);
                break;
            case "release":
                Release();
                break;
            // Invariant culture makes "0.5" parse the same on every machine. An unparsable number
            // falls through to the usage line.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Wait(seconds);
                break;
            default:
                Console.WriteLine("commands: click TAG, press TAG, release, wait SECONDS");
                break;
        }
    }

    // The mouse goes down on the object in play with that tag, for one frame.
    static bool Press(string tag)
    {
        var target = GameObject.FindWithTag(tag);
        if (target == null)
        {
            Console.WriteLine("nothing tagged " + tag + " is in play");
            return false;
        }
        // The object's world position is turned into a screen point through the main camera, so
        // the press lands where the object is drawn.
        Player.Press(Camera.main.WorldToScreenPoint(target.transform.position));
        Player.Step(Frame);
        return true;
    }

    static void Release()
    {
        Player.Release();
        Player.Step(Frame);
    }

    static void Wait(float seconds)
    {
        // Rounding keeps a float quotient such as 0.16 / 0.01 from losing its last frame. A value
        // below half a frame runs no steps.
        for (var i = 0; i < Math.Round(seconds / Frame); i++)
            Player.Step(Frame);
    }

    // The background shown, the buttons in play, the HUD texts, each animation and each muzzle flash.
    public static string Screen()
    {
        // Found once and used twice: the background line lists only enabled renderers, while
        // muzzle lines list them all as on or off.
        var renderers = Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().ToList();
        var lines = new List<string>
        {
            "background: " + string.Join(" ", renderers.Where(r => r.enabled && r.gameObject.name.StartsWith("background")).Select(r => r.gameObject.name)),
            "buttons: " + string.Join(" ", Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().Select(Button)),
        };
        foreach (GUIText text in Object.FindObjectsOfType(typeof(GUIText)))
            lines.Add(text.gameObject.name + ": " + text.text);
        foreach (Animation animation in Object.FindObjectsOfType(typeof(Animation)))
            lines.Add(animation.gameObject.name + ": " + (animation.playing ?? "still"));
        foreach (var flash in renderers.Where(r => r.gameObject.name.StartsWith("muzzle")))
            lines.Add(flash.gameObject.name + ": " + (flash.enabled ? "on" : "off"));
        return string.Join(Environment.NewLine, lines);
    }

    static string Button(BoxCollider button)
    {
        if (button.gameObject.GetComponent<rotateGuns>() == null)
            return button.tag;
        var rotation = button.transform.rotation;
        // Only y and w are read, so this is the turn about the vertical axis. A 50° turn has
        // atan2(y, w) = 25°, and 25° in radians × 360/π gives 50. The +360 and % 360 map negative
        // turns into 0–359.
        return button.tag + " (turned " + Math.Round((Math.Atan2(rotation.y, rotation.w) * 360 / Math.PI + 360) % 360) + " deg)";
    }
}
