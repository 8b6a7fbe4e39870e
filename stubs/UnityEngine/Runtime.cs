// Stand-in for the Unity engine (not Unity itself): time, input, logging, the screen, immediate-mode
// GUI labels, PlayerPrefs kept in a file and JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameTime, fixedTime;
        internal static bool inFixedStep;
        static float scaledDelta;
        /// <summary>Scaled game time; inside FixedUpdate, the time of the physics step.</summary>
        public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } internal set { scaledDelta = value; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate = -1;
        /// <summary>Where PlayerPrefs are kept.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "WaveShooter");

        internal static void Log(string message, string stack, LogType type)
        {
            logMessageReceived?.Invoke(message, stack, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + "", "", LogType.Log); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 size that only changes when code assigns it; Unity reports the real
        /// window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode { None, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            return Host.axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>
        /// Nothing is drawn and the position is ignored: the stub only records the text in
        /// Host.labels, where tests can look for it.
        /// </summary>
        public static void Label(Rect position, string text) { Host.labels.Add(text); }
    }

    /// <summary>Keys and values kept in one text file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The stub writes the whole file on every set; Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        /// <summary>Forgets what was read, so the next read comes from the file (a new run).</summary>
        internal static void Reload() { values = null; }

        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            // A key stored as a non-numeric string makes float.Parse throw here; Unity keeps types
            // apart and returns the default value.
            return Values.TryGetValue(key, out string s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>Public fields to and from JSON; object references are left out, as in Unity.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        foreach (JsonPropertyInfo p in info.Properties.ToArray())
                            if (typeof(Object).IsAssignableFrom(p.PropertyType) || p.AttributeProvider is System.Reflection.PropertyInfo)
                                info.Properties.Remove(p);
                    }
                }
            }
        };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
