// Stand-in for Unity's Time, Debug, Application, PlayerPrefs, Screen, Resources, TextAsset and
// Sprite, and the inspector attributes the scripts carry. PlayerPrefs are kept in a file under
// persistentDataPath; Resources reads the Resources folder copied beside the program, hands out
// blank sprites named after their path, and takes prefabs from the host's registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            // Here realtimeSinceStartup moves by the host's step, not by the wall clock as in
            // Unity.
            realtimeSinceStartup += step;
            frameCount++;
        }
    }

    public class UnityException : Exception { }

    public static class Debug
    {
        /// <summary>Where log lines go; the host points it at its output or at nothing.</summary>
        public static Action<string> sink = Console.Error.WriteLine;

        public static void Log(object message) { sink?.Invoke(Convert.ToString(message)); }

        public static void LogError(object message) { sink?.Invoke("Error: " + message); }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>The save folder; tests point it at a fresh temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "spacefleet");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; PlayerPrefs.Reload(); }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on each set, so a value is on disk at once; Unity keeps
            // changes in memory until PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    /// <summary>A blank placeholder: it carries only the name of the path it was loaded from, as
    /// every art or sound asset that Resources hands out does.</summary>
    public class Sprite : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabFactories = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The folder that holds the game's Resources.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The host registers each prefab the scripts load by path; it is built on first load.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabFactories[path] = build; prefabs.Remove(path); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject))
            {
                if (!prefabs.TryGetValue(path, out GameObject g) && prefabFactories.TryGetValue(path, out Func<GameObject> f))
                    prefabs[path] = g = Runtime.BuildAsset(f);
                return g;
            }
            // Any other asset type comes back as a fresh placeholder even when no file is at the
            // path, unlike Unity, which returns null for a missing asset.
            if (type != typeof(TextAsset) && type != typeof(Object))
            {
                Object placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
                return placeholder;
            }
            string file = FindFile(path);
            return file == null ? null : new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)Load(path + "/" + Path.GetFileNameWithoutExtension(f), typeof(T))).ToArray();
        }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values the host may set; in Unity these report the real window size in pixels.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
        static Rect? _safeArea;

        /// <summary>The part of the screen clear of notches and rounded corners; all of it unless set.</summary>
        public static Rect safeArea { get { return _safeArea ?? new Rect(0f, 0f, width, height); } set { _safeArea = value; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub; Unity adds the named component when the script is
        /// added to an object.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
