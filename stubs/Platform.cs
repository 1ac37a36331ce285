// Stand-in for Unity's platform services: Time, Input (fed by the host), Application, Screen,
// Debug, PlayerPrefs (kept in a JSON file), TextAsset, WaitForSeconds and the UnityEngine.UI namespace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host queues what the player does; each frame takes the next queued event, so a touch and
    // its release given together are still seen on two frames. Down/Up and a key press last one frame.
    public static class Input
    {
        enum Kind { Touch, Drag, Release, Key }
        static readonly Queue<(Kind kind, Vector3 pos, KeyCode key)> queue = new Queue<(Kind, Vector3, KeyCode)>();
        static bool down, held, up;
        static KeyCode? keyDown;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        public static void Touch(Vector3 p) => queue.Enqueue((Kind.Touch, p, default));
        public static void Drag(Vector3 p) => queue.Enqueue((Kind.Drag, p, default));
        public static void Release(Vector3 p) => queue.Enqueue((Kind.Release, p, default));
        public static void PressKey(KeyCode k) => queue.Enqueue((Kind.Key, default, k));

        internal static void BeginFrame()
        {
            if (queue.Count == 0) return;
            var e = queue.Dequeue();
            switch (e.kind)
            {
                case Kind.Touch: down = held = true; mousePosition = e.pos; break;
                case Kind.Drag: held = true; mousePosition = e.pos; break;
                case Kind.Release: held = false; up = true; mousePosition = e.pos; break;
                case Kind.Key: keyDown = e.key; break;
            }
        }

        internal static void EndFrame() { down = up = false; keyDown = null; }
        internal static void Clear() { queue.Clear(); EndFrame(); held = false; mousePosition = Vector3.zero; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool quitRequested;
        public static string lastURL;

        public static void Quit() { quitRequested = true; Engine.Print("quit"); }
        public static void OpenURL(string url) { lastURL = url; Engine.Print("open url: " + url); }
    }

    public static class Screen
    {
        public static int height => 1280;
        public static float dpi => 320f;
    }

    // Log prints only when the environment variable UNITY_LOG is set; errors always print.
    public static class Debug
    {
        static readonly bool verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_LOG"));
        public static void Log(object message) { if (verbose) Engine.Print("log: " + message); }
        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    // Saved as a JSON object of strings; every change is written through at once.
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, string> data;

        public static string FilePath
        {
            get => path;
            set { path = value; data = null; Load(); }
        }

        static Dictionary<string, string> Load()
        {
            if (data != null) return data;
            data = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                try { data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? data; }
                catch (JsonException) { Debug.LogError("PlayerPrefs: unreadable file " + path); }
            }
            return data;
        }

        public static void SetString(string key, string value) { Load()[key] = value ?? ""; Save(); }
        public static string GetString(string key) => Load().TryGetValue(key, out var v) ? v : "";
        public static void DeleteAll() { Load().Clear(); Save(); }
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Load()));
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}

namespace UnityEngine.UI
{
    // src only names the namespace (using UnityEngine.UI;); no type of it is used.
    internal static class Placeholder { }
}
