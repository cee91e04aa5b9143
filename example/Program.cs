/*
 * Drives the stubbed engine from the console. Start resets EngineHost, fills the build list from
 * Scenes and loads scene 0. Main then passes each input line to Do until input ends or
 * EngineHost.Quit is set. Do turns a command into one EngineHost call (frames, a touch, Escape),
 * or acts on the scene at once (pressing a Button, printing state). Show prints every active
 * object, with State adding a summary for each component it knows, and the GUI items drawn in the
 * last frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part that Unity plays. Loads scene 0, then reads one command a line
/// from standard input (wait, touch, back, click, show) until the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!EngineHost.Quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start()
    {
        // Reset has to come before Fill, because Reset clears EngineHost.Scenes. In the other
        // order the build list would be empty and LoadScene(0) would be out of range.
        EngineHost.Reset();
        Scenes.Fill();
        EngineHost.LoadScene(0);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words after the command are parsed with the invariant culture, so "0.5" reads the same
        // on any locale. A word that fails becomes NaN and makes valid false: "wait 1x" gives
        // [NaN] and ends at the usage message.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        bool valid = numbers.All(n => !float.IsNaN(n));
        switch (words.FirstOrDefault())
        {
            case null: break;
            // Run rounds the seconds to whole frames at 60 a second, so "wait 1" steps 60 frames
            // and "wait 0.001" steps none.
            case "wait" when valid && numbers.Length == 1:
                EngineHost.Run(numbers[0]);
                break;
            // Three numbers give a touch held in place and five give a drag; numbers[^1] is the
            // duration either way. "touch 10 20 0.5" gives from = to = (10, 20) over 30 frames.
            // The touch only reaches the scripts during later frames, so it needs a following
            // wait.
            case "touch" when valid && (numbers.Length == 3 || numbers.Length == 5):
                var from = new Vector2(numbers[0], numbers[1]);
                EngineHost.AddTouch(from, numbers.Length == 5 ? new Vector2(numbers[2], numbers[3]) : from, numbers[^1]);
                break;
            // KeyDown only arms Escape for the next frame, so nothing reacts until a later wait
            // steps one.
            case "back" when words.Length == 1:
                EngineHost.KeyDown(KeyCode.Escape);
                break;
            case "click" when words.Length > 1:
                // The name is the rest of the raw line, so names with spaces such as "Exit Yes"
                // work. Find only sees objects active in the hierarchy, so a button under a hidden
                // panel reports the error below.
                var button = GameObject.Find(line.Trim().Substring(5).Trim())?.GetComponent<Button>();
                if (button != null && button.interactable) button.onClick();
                else Console.WriteLine("no active, interactable button of that name");
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S | touch X Y [X2 Y2] S | back | click NAME | show");
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevel} \"{Application.loadedLevelName}\", timeScale {Time.timeScale}, AudioListener.pause {AudioListener.pause}");
        foreach (var o in EngineHost.Objects)
        {
            // State gives null for components it does not summarise, such as Transform, and those
            // are dropped.
            var states = o.Components.Select(State).Where(s => s != null);
            // The tag, the heading and the parent are only printed when they differ from the
            // defaults.
            Console.WriteLine($"  {o.name}" + (o.tag != "Untagged" ? $" [{o.tag}]" : "") + $" at {o.transform.position}"
                + (o.transform.eulerAngles.y != 0 ? $" heading {o.transform.eulerAngles.y:0.0}" : "")
                + (o.transform.parent != null ? " in " + o.transform.parent.gameObject.name : "")
                + string.Concat(states.Select(s => "; " + s)));
        }
        foreach (var (texture, rect, rotation) in EngineHost.Drawn)
            Console.WriteLine($"  GUI: {texture} at {rect} rotated {rotation:0.0}");
    }

    static string State(Component c) => c switch
    {
        Text t => $"Text \"{t.text}\" {t.color}",
        Button b => "Button" + (b.interactable ? "" : " not interactable"),
        Light l => $"Light intensity {l.intensity}",
        Animator a => "Animator " + string.Join(", ", a.Bools.Select(p => $"{p.Key} {p.Value}")),
        Rigidbody r => $"Rigidbody{(r.isKinematic ? " kinematic" : "")} constraints {r.constraints}",
        ConfigurableJoint j => "Joint to " + (j.connectedBody != null ? j.connectedBody.gameObject.name + " at " + j.connectedAnchor : "nothing"),
        CarController car => $"speed {car.CurrentSpeed:0.00}",
        _ => null,
    };
}
