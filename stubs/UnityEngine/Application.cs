// Stand-in for the Unity engine's services: Application, PlayerPrefs, SystemInfo, Time, Input, Debug, Resources, JsonUtility.
// What a player would see opened or logged is printed.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-data");
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string productName = "Match 3";
        public static string bundleIdentifier = "com.example.match3";
        public static bool isEditor;

        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
            }
            return values;
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set rewrites the whole file at once, whereas Unity's PlayerPrefs writes to
            // disk only on quit or when PlayerPrefs.Save is called.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out var v) ? Convert.ToInt32(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out var v) ? Convert.ToString(v) : defaultValue; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem = "Linux";
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { None, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static HashSet<int> queuedButtons = new HashSet<int>(), buttons = new HashSet<int>();

        /// <summary>The key goes down in the next frame.</summary>
        public static void QueueKeyDown(KeyCode key) { queuedKeys.Add(key); }
        /// <summary>The mouse button goes up in the next frame.</summary>
        public static void QueueMouseButtonUp(int button) { queuedButtons.Add(button); }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return buttons.Contains(button); }

        internal static void BeginFrame()
        {
            keys = queuedKeys;
            buttons = queuedButtons;
            queuedKeys = new HashSet<KeyCode>();
            queuedButtons = new HashSet<int>();
        }

        internal static void EndFrame()
        {
            keys.Clear();
            buttons.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void LogException(Exception e)
        {
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Makes the object a prefab under that name: kept aside, never active itself.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            prefabs[path] = prefab;
        }

        /// <summary>
        /// This finds only objects given to Register, and gives null once they are destroyed;
        /// Unity's Resources.Load reads assets from the project's Resources folders.
        /// </summary>
        public static Object Load(string path) { return prefabs.TryGetValue(path, out var p) && p ? p : null; }
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Newtonsoft also fills public properties and skips private fields marked
            // SerializeField, whereas Unity's JsonUtility fills only serialized fields.
            JsonConvert.PopulateObject(json, objectToOverwrite, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
