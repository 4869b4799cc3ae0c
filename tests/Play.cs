using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as a player does: the example's own scenes and command interpreter, prefs in a temp file.
public abstract class Play : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test starts on its own empty prefs file.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    protected readonly Host host;

    protected Play()
    {
        // Console and game statics are process-wide, which is why parallel tests are turned off
        // above.
        Console.SetOut(output);
        host = new Host(prefs, output);
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        File.Delete(prefs);
    }

    // A second start of the program on the same saved preferences.
    protected Host Restart() => new Host(prefs, output);

    // Runs the commands; returns what the program printed.
    protected string Run(params string[] lines)
    {
        // Clearing first keeps earlier output out of this call's result.
        output.GetStringBuilder().Clear();
        foreach (var line in lines) host.Run(line);
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    protected static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();

    // Plays on for that much game time or until the player dies, taking the first card at each level-up.
    protected void Survive(float seconds)
    {
        // The end is fixed once at the start. Leaving Battle1 or dying also stops the loop early.
        for (float end = TimeManager.time + seconds; TimeManager.time < end && Engine.SceneName == "Battle1" && !Movement.Is_dead;)
        {
            Run("wait 0.5");
            // GameObject.Find sees only active objects, so null means no level-up card is showing.
            if (Find("Upgrade1") != null) Run("click Upgrade1");
        }
    }

    // Starts a run from the Main Screen with the given map, quality and speed; returns on Battle1's first frame.
    protected void Battle(string map = "Grass", string quality = "High", string speed = "Fast")
    {
        Run("click Play", "click " + map, "click " + quality, "click " + speed, "click Start");
        // This allows at most 100 × 0.02 = 2 s for the loading screen.
        for (int i = 0; i < 100 && Engine.SceneName != "Battle1"; i++) Run("wait 0.02");
        Assert.Equal("Battle1", Engine.SceneName);
        // One more step so Battle1 has run its first frame before the caller goes on.
        Run("wait 0.02");
    }
}
