// Stand-in for the Unity engine's static services (Time, Input, Screen, Application, Debug,
// PlayerPrefs, Resources, Gizmos), written from what the game's scripts call. Time is simulated
// and input is set by the host, so a run is repeatable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        static double s_realtime;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)s_time; } }
        public static float realtimeSinceStartup { get { return (float)s_realtime; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_realtime += dt;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 rawPosition;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The same array for the whole frame; the host sets it before each Step.</summary>
        public static Touch[] touches = new Touch[0];
        /// <summary>
        /// Starts false here, unlike Unity, where it defaults to true.
        /// </summary>
        public static bool simulateMouseWithTouches;

        static bool Mouse(Func<TouchPhase, bool> phase)
        {
            return simulateMouseWithTouches && touches.Length > 0 && phase(touches[0].phase);
        }

        public static Vector3 mousePosition
        {
            get { return simulateMouseWithTouches && touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero; }
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Mouse(p => p == TouchPhase.Began); }
        public static bool GetMouseButton(int button) { return button == 0 && Mouse(p => p != TouchPhase.Ended && p != TouchPhase.Canceled); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Mouse(p => p == TouchPhase.Ended || p == TouchPhase.Canceled); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values here; Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>
        /// Always true here; in Unity it is false in edit mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// The message is logged like a plain Log, with no error marking, unlike Unity.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    /// <summary>Kept in memory and written to the file the host names at each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();
        static string s_path;

        /// <summary>Reads the host's file, one "key&lt;TAB&gt;value" a line.</summary>
        public static void Load(string path)
        {
            s_path = path;
            s_values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Set(string key, string value)
        {
            s_values[key] = value;
            Engine.Output("prefs " + key + " = " + value);
            // Each change writes the file at once here; Unity writes prefs on Save or on quit.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return s_values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return s_values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return s_values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }

        public static void DeleteAll() { s_values.Clear(); Save(); }

        public static void Save()
        {
            if (s_path != null) File.WriteAllLines(s_path, s_values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>Every live object of the type, inactive ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.Live<T>().ToArray(); }

        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Nothing draws: the gizmo calls are no-ops.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
