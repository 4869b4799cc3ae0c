// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement): time, input fed by the
// host, PlayerPrefs in a file, Application, Screen, Debug, WaitForSeconds and scene loading.
// Written from what the game's scripts call; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host-fed services: a fixed time step, axes and key presses set by the host, preferences read
    /// lazily from a tab-separated file and rewritten on each change, and scene loads and quits
    /// that Engine or the host carry out.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; } = Engine.Step;
        /// <summary>
        /// Always the fixed Engine.Step, whereas Unity's unscaledDeltaTime is the real time the
        /// last frame took.
        /// </summary>
        public static float unscaledDeltaTime => Engine.Step;
    }

    public enum KeyCode { Return, Escape, Space, Slash }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Host side: an axis held until changed, a key down for the next frame.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        // Host side: the file the preferences live in.
        public static string FilePath
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (file != null && File.Exists(file))
                    foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                        values[parts[0]] = parts[1] switch
                        {
                            "int" => int.Parse(parts[2], CultureInfo.InvariantCulture),
                            "float" => float.Parse(parts[2], CultureInfo.InvariantCulture),
                            _ => (object)parts[2],
                        };
                return values;
            }
        }

        static void Set(string key, object value)
        {
            if (Values.TryGetValue(key, out var old) && old.Equals(value)) return;
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Application
    {
        // Raised by Quit; the host ends the program.
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
        /// <summary>
        /// Only prints the address to standard output, where Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        // The version in the game's build file (src/Game.csproj).
        public static string version => AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Game")?
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920, whereas Unity reports the actual screen width.
        /// </summary>
        public static int width = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
