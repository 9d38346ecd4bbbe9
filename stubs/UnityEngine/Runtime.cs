// Plain stand-ins for Unity's static services (Time, Input, Screen, Application, Debug,
// PlayerPrefs, Resources, Random, SystemInfo), written for this project. Frames are a fixed 1/60 s,
// the host sets the input, and PlayerPrefs live in a readable text file under
// Application.persistentDataPath (environment variable GAME_DATA_PATH).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, so deltaTime is always FrameLength times
        /// timeScale, while in Unity it is the measured frame time.
        /// </summary>
        public const float FrameLength = 1f / 60f;
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime => FrameLength * timeScale;
        public static float unscaledDeltaTime => FrameLength;
        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += FrameLength;
        }
    }

    public enum KeyCode { None, Escape, Mouse0 }

    /// <summary>Keys and the mouse as the host sets them for a frame.</summary>
    public static class Input
    {
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        /// <summary>The host presses or releases a key for the next frame.</summary>
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed && held.Remove(k)) up.Add(k);
        }
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1080 by 1920 here, whatever the host's window, while Unity
        /// reports the real display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always Android here, and version always 1.0, unlike Unity, which reports the running
        /// platform and the project's version.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string version => "1.0";
        public static string dataPath => Directory.GetCurrentDirectory();
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void OpenURL(string url) => Engine.Report("[device] open url " + url);
        public static void Quit()
        {
            Engine.Report("[device] quit");
            Engine.QuitRequested = true;
        }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType => DeviceType.Handheld;
        public static string deviceName => "Android phone";
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output("[log] " + message);
        public static void LogError(object message) => Engine.Output("[error] " + message);
        /// <summary>The exception and the frame that threw it, on one line.</summary>
        public static void LogException(Exception e)
        {
            var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Engine.Output("[exception] " + e.GetType().Name + ": " + e.Message + " " + frame);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static float value => (float)rng.NextDouble();
        /// <summary>Int version leaves out max, as Unity's does.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// The result never reaches max, since NextDouble stays below 1, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>Text assets are src/Resources/NAME.txt, copied next to the program.</summary>
        public static Object Load(string path, Type type)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (type != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Saved as "key TAB type TAB value" lines in persistentDataPath/playerprefs.txt.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool changed;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var p = line.Split('\t');
                    if (p.Length < 3) continue;
                    var v = Unescape(string.Join("\t", p.Skip(2)));
                    values[Unescape(p[0])] = p[1] == "int" ? int.Parse(v) : (object)v;
                }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
        static string Unescape(string s) => s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");

        static void Set(string key, object v) { Values[key] = v; changed = true; }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v ?? "");
        public static int GetInt(string key, int d = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : d;
        public static string GetString(string key, string d = "") => Values.TryGetValue(key, out var v) && v is string s ? s : d;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) changed = true; }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value is int ? "int" : "string").Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
            changed = false;
        }
        internal static void SaveIfChanged() { if (changed) Save(); }
    }
}
