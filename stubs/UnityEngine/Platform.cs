// Stand-in for Unity's engine (UnityEngine): logging, PlayerPrefs, Application, Handheld, scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.Out.WriteLine(Text(message));
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Text(message));

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    /// <summary>
    /// Kept in memory; Save writes them to the file named by the PLAYERPREFS environment variable, else
    /// playerprefs.txt in the working directory, one key a line: type, key and value, tab-separated and
    /// escaped. The file is read on first use, and again on the first use after Engine.Unload.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static bool s_dirty;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    s_dirty = false;
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                string value = Unescape(parts[2]);
                                s_values[Unescape(parts[1])] = parts[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
                                    : parts[0] == "float" ? float.Parse(value, CultureInfo.InvariantCulture)
                                    : (object)value;
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        /// <summary>
        /// A key saved with another type reads as the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteAll()
        {
            Values.Clear();
            s_dirty = true;
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : pair.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)pair.Value;
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, text.ToString());
            s_dirty = false;
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        static void Set(string key, object value)
        {
            Values[key] = value;
            s_dirty = true;
        }

        internal static void SaveIfChanged()
        {
            if (s_values != null && s_dirty)
            {
                Save();
            }
        }

        internal static void Forget()
        {
            s_values = null;
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    text.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    text.Append(s[i]);
                }
            }
            return text.ToString();
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the address, unlike Unity, which hands it to the system to open in a browser
        /// or app.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Sends OnApplicationQuit to every behaviour and saves PlayerPrefs if they changed; the
        /// process goes on.
        /// </summary>
        public static void Quit()
        {
            foreach (Component c in Engine.Components.ToArray())
            {
                if (c is MonoBehaviour && !c._destroyed)
                {
                    Engine.Send(c, "OnApplicationQuit");
                }
            }
            PlayerPrefs.SaveIfChanged();
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs, unlike Unity, which vibrates the device on Android and iOS.
        /// </summary>
        public static void Vibrate()
        {
            Debug.Log("Vibrate");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// No scene files exist: loading one is logged and its name kept in lastLoadedScene (the
    /// stand-in's own).
    /// </summary>
    public static class SceneManager
    {
        public static string lastLoadedScene { get; internal set; }

        public static void LoadScene(string sceneName)
        {
            // Nothing else happens: unlike Unity, no objects of the current scene are destroyed
            // and no new ones are created.
            lastLoadedScene = sceneName;
            Debug.Log("LoadScene " + sceneName);
        }
    }
}
