// Stand-in for Unity's engine (UnityEngine), not rebuilt: time, logging, PlayerPrefs, the
// application and its data folder, JSON, and the attributes src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float unscaledTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static float Abs(float f) => Math.Abs(f);

        // The shortest signed turn from current to target, in degrees.
        public static float DeltaAngle(float current, float target) => ((target - current) % 360f + 540f) % 360f - 180f;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine(message);

        // Draws in the editor's scene view, which is not here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Keys held in memory; Save writes them to PlayerPrefs.json in the data folder, read back at the next launch.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        /// <summary>
        /// A stored value of any type is converted here, so GetFloat reads a key set by SetInt, and
        /// GetInt throws FormatException on text that is not a number; Unity gives defaultValue
        /// when a key holds another type.
        /// </summary>
        private static T Get<T>(string key, T defaultValue) =>
            Prefs.TryGetValue(key, out string value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

        private static void Set(string key, object value) => Prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static void SetInt(string key, int value) => Set(key, value);

        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetString(string key, string value) => Set(key, value);

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    public enum SystemLanguage
    {
        Belarusian, Bulgarian, ChineseSimplified, Czech, Dutch, English, Finnish, French, German, Greek, Hungarian,
        Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Turkish, Ukrainian, Unknown
    }

    public static class Application
    {
        /// <summary>Raised by Quit: the host ends its loop.</summary>
        public static event Action quitting;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else PersistentData in the user's local data folder.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PersistentData")).FullName;

        /// <summary>The machine's UI language, or one of its parents, by English name; Unknown where none matches.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                for (CultureInfo c = CultureInfo.CurrentUICulture; c.Name != ""; c = c.Parent)
                {
                    if (Enum.TryParse(new string(c.EnglishName.Where(char.IsLetter).ToArray()), out SystemLanguage language)) return language;
                }
                return SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        // No browser here: the address is written out.
        public static void OpenURL(string url) => Console.WriteLine(url);

        internal static void Reset() => quitting = null;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read here as well as public fields; Unity's
        /// JsonUtility handles serialized fields only.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;

        public static int height { get; private set; } = 720;

        /// <summary>
        /// fullscreen is ignored and the size changes at once here; Unity also sets full screen and
        /// switches only once the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct Resolution { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}
