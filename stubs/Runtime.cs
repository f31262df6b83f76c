// Stand-in for the Unity engine (not Unity's code): time, logging, PlayerPrefs, input,
// resources, scene loading, the application and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>One frame is a fixed 0.02 s of game time, times timeScale.</summary>
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)now;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);

        static void Write(string kind, object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(kind + message);
        }
    }

    /// <summary>Kept in memory and written to the file that PLAYERPREFS_FILE names
    /// (default playerprefs.json), so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Store Data => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        internal static void Reload() => store = null;

        static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));

        public static int GetInt(string key) => Data.ints.TryGetValue(key, out int v) ? v : 0;
        public static string GetString(string key) => Data.strings.TryGetValue(key, out string v) ? v : "";
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        /// <summary>
        /// Each set writes the whole store to disk at once, unlike Unity, which writes on quit or
        /// on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
    }

    public enum KeyCode { A, D, E, Q, S, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.heldKeys.Contains(key);
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        /// <summary>
        /// These are public fields that anyone can set here, while in Unity progress and isDone are
        /// read-only.
        /// </summary>
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first object tagged MainCamera and gives null if it has no Camera, unlike
        /// Unity, which looks only at enabled cameras with that tag.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }
    public class MultilineAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoadAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
