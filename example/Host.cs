/*
 * Drives the built game from text commands. The static constructor registers each scene's build
 * method with Engine by name and makes Application.quitting set the shared quit flag. The instance
 * constructor resets that flag and the static input and time state, loads "Main Screen" and runs
 * its first frame. Run splits a line into a command and its argument and hands them to Command.
 * Most commands act and then call Frame, so their effect shows at once, but move only sets the
 * axes and wait runs the frames. Running reports false once quit is set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

// The host's part of a built Unity game: loads "Main Screen", runs the frame loop and takes the typed commands
// (click, hover, leave, slide, key, type, move, wait, show, quit).
public class Host
{
    /// <summary>
    /// Static, because the quitting handler is registered once for all Host instances; each
    /// constructor clears it.
    /// </summary>
    static bool quit;
    readonly TextWriter output;

    static Host()
    {
        Application.quitting += () => quit = true;
        Engine.Scenes["Main Screen"] = MenuScenes.MainScreen;
        Engine.Scenes["Customize"] = MenuScenes.Customize;
        Engine.Scenes["NewGame"] = MenuScenes.NewGame;
        Engine.Scenes["Credits"] = MenuScenes.Credits;
        Engine.Scenes["Loading"] = MenuScenes.Loading;
        Engine.Scenes["Battle1"] = BattleScene.Build;
    }

    public Host(string prefsPath, TextWriter output)
    {
        this.output = output;
        quit = false;
        PlayerPrefs.FilePath = prefsPath;
        // Time scale and both axes are static engine state, set back to their defaults so a new
        // game does not start paused or moving.
        Time.timeScale = 1f;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Load("Main Screen");
        // Runs the main screen's first frame before any command is read.
        Engine.Frame();
    }

    public bool Running => !quit;

    public void Run(string line)
    {
        // The split stops at two parts, so "slide MasterVolume 0.5" gives the command "slide" and
        // the argument "MasterVolume 0.5"; a blank line gives no words and is ignored.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        // Only FormatException from Number is caught; any other exception passes to the caller.
        try { Command(words[0], arg); }
        catch (FormatException) { output.WriteLine("not a number: " + arg); }
    }

    void Command(string command, string arg)
    {
        switch (command)
        {
            case "click":
                var button = GameObject.Find(arg);
                // A UiButton's action comes first; only when there is none are the object's
                // pointer-down handlers called; an unknown name or an object with neither prints a
                // message and runs no frame.
                if (button?.GetComponent<UiButton>() is UiButton b) b.onClick();
                else if (button != null && button.GetComponents<IPointerDownHandler>().Length > 0)
                    foreach (var h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                else { output.WriteLine("no button " + arg); return; }
                Frame();
                break;
            case "hover":
            case "leave":
                var target = GameObject.Find(arg);
                if (target == null) { output.WriteLine("nothing named " + arg); return; }
                if (command == "hover") foreach (var h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
                else foreach (var h in target.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
                Frame();
                break;
            case "slide":
                var parts = arg.Split(' ');
                var slider = GameObject.Find(parts[0])?.GetComponent<UiSlider>();
                // Split always yields at least one part, so parts[0] is safe; a slider name
                // without a value is reported like a missing slider.
                if (slider == null || parts.Length < 2) { output.WriteLine("no slider " + arg); return; }
                slider.onValueChanged(Number(parts[1]));
                Frame();
                break;
            case "key":
                // Enum.TryParse is case-sensitive and also accepts numbers, so "Space" and "32"
                // parse but "space" does not.
                if (!Enum.TryParse(arg, out KeyCode key)) { output.WriteLine("no key " + arg); return; }
                Input.Press(key);
                Frame();
                break;
            case "type":
                // Only the first focused input field on an active object takes the typed text,
                // which is appended to what it already holds.
                var field = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<TMP_InputField>()).FirstOrDefault(f => f.isFocused);
                if (field == null) { output.WriteLine("no input field has the focus"); return; }
                field.text += arg;
                Frame();
                break;
            case "move":
                var axes = arg.Split(' ');
                Input.SetAxis("Horizontal", Number(axes[0]));
                // With one number the vertical axis is 0, so "move 1" gives (1, 0); no frame runs
                // until a later command.
                Input.SetAxis("Vertical", axes.Length > 1 ? Number(axes[1]) : 0);
                break;
            case "wait":
                // The seconds are turned into a frame count with Math.Round, which rounds halves
                // to even, so 2.5 steps run 2 frames; the loop stops early once quit is set.
                for (int i = (int)Math.Round(Number(arg) / Engine.Step); i > 0 && !quit; i--) Engine.Frame();
                break;
            case "show":
                // Prints the scene name, then "object: text" for every non-blank text on an active
                // object.
                output.WriteLine(Engine.SceneName);
                foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
                    foreach (var t in o.GetComponents<TMP_Text>())
                        if (!string.IsNullOrWhiteSpace(t.text)) output.WriteLine(o.name + ": " + t.text);
                break;
            case "quit":
                quit = true;
                break;
            default:
                output.WriteLine("unknown command " + command);
                break;
        }
    }

    // One frame; when it loads a scene, that scene's first frame too, as the screen then shows it.
    static void Frame()
    {
        var scene = Engine.SceneName;
        Engine.Frame();
        // The second frame runs only when the first changed the scene name.
        if (Engine.SceneName != scene) Engine.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine; text that is not a number
    /// throws FormatException, which Run reports.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
