// Stand-in for the Unity engine's time, input, scenes, preferences, log and resources, which can't be
// had here; EngineHost drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>position has the bottom-left origin.</summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool escape;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int loadedLevel => EngineHost.sceneIndex;
        public static string loadedLevelName => EngineHost.Scenes[EngineHost.sceneIndex].name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => EngineHost.pendingScene = index;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.Quit = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    /// <summary>Kept in memory; a missing key reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static void Reset() => values.Clear();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            EngineHost.Log.Add(message?.ToString());
        }

        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>A Texture2D when a file of that name is in the Resources folder beside the program, else null.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture2D { name = path } : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Imported by CarUserControl and otherwise unused; scenes load through Application.</summary>
    public static class SceneManager
    {
    }
}
