// Plays the engine's part: runs the frames, turns a player's typed commands into input and tells what the
// screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Drives the engine in frames of 1/60 s and turns a typed line into input. The first word picks a
/// key, an axis tap, a held stick, touches, typed text or a button click, and the other words are
/// read as numbers, with NaN for any that do not parse. Every understood command except wait then
/// runs 0.3 s, which Run rounds to 18 frames, and Run stops early once the game has quit. Texts and
/// Status read back what the last frame drew, the score and the camera target's position.
/// ShowScreen prints the screen only when its text differs from the one kept in shown.
/// </summary>
public class Host
{
    public const float Step = 1f / 60;
    string shown = "";

    public void Run(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds / Step) && !Engine.HasQuit; i++) Engine.Step(Step);
    }

    // One command a line, as a player presses the keys; false when it is not understood.
    public bool Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        var numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        switch (words[0])
        {
            case "up": Engine.TapAxis("Vertical", 1); break;
            case "down": Engine.TapAxis("Vertical", -1); break;
            case "left": Engine.TapAxis("Horizontal", -1); break;
            case "right": Engine.TapAxis("Horizontal", 1); break;
            case "enter": Engine.PressKey("enter"); break;
            case "escape": Engine.PressKey("Escape"); break;
            case "a": Engine.PressKey("JoystickButton0"); break;
            case "b": Engine.PressKey("JoystickButton1"); break;
            case "type": Engine.Type(rest); break;
            case "click":
                if (!Engine.Drawn.Any(d => d.Kind == "button" && d.Text == rest)) Console.WriteLine($"no button '{rest}' on the screen");
                Engine.Click(rest);
                break;
            case "stick" when numbers.Length == 2:
                Engine.HoldAxis("Horizontal_R", numbers[0]);
                Engine.HoldAxis("Vertical_R", numbers[1]);
                break;
            case "touch" when numbers.Length == 2 || numbers.Length == 4:
                Engine.Touch(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray());
                break;
            case "wait" when numbers.Length == 1:
                Run(numbers[0]);
                return true;
            default:
                return false;
        }
        Run(0.3f);
        return true;
    }

    // The texts of the labels, buttons and fields drawn in the last frame, in order, then the scene's 3D texts
    // that are not empty; a run of small single glyphs is the loading mosaic.
    public List<string> Texts()
    {
        var texts = new List<string>();
        var glyphs = 0;
        foreach (var d in Engine.Drawn.Where(d => d.Kind != "texture" && d.Kind != "box"))
        {
            if (d.Kind == "label" && d.Text.Length == 1 && d.Position.width < 20) { glyphs++; continue; }
            if (glyphs > 0) texts.Add("[mosaic]");
            glyphs = 0;
            if (texts.Count == 0 || texts[^1] != d.Text) texts.Add(d.Text);
        }
        if (glyphs > 0) texts.Add("[mosaic]");
        foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
            if (mesh.text != "") texts.Add(mesh.text.Replace("\n", " / "));
        return texts;
    }

    public string Status()
    {
        var status = $"[{Application.loadedLevelName}]";
        var score = GameObject.Find("ScoreGUI")?.GetComponent<Score>();
        if (score != null)
            status += $" score {score.score} lives {score.lives} " + (score.IsTurbo == 1 ? $"TURBO {score.TurboTimer:F1}s" : $"charge {score.charge}/{score.Maxcharge}");
        var target = GameObject.Find("CamTarget");
        if (target != null) status += $" at x {target.transform.position.x:F1} z {target.transform.position.z:F1}";
        if (Time.timeScale == 0) status += " (paused)";
        return status;
    }

    public void ShowScreen()
    {
        var screen = string.Join(" | ", Texts());
        if (screen != shown) Console.WriteLine("screen: " + screen);
        shown = screen;
    }

    public void Show()
    {
        ShowScreen();
        Console.WriteLine(Status());
    }
}
