// Stand-in for the Unity engine's platform services (UnityEngine): Application, Screen, PlayerPrefs,
// Debug, GUI and Social. PlayerPrefs live in a plain file outside the repo, so each run of the
// program is a new launch; Social's sign-in succeeds and its leaderboards are kept here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum SystemLanguage { English, Turkish, Portuguese, Korean, French, German, Spanish, Russian, Italian, Arabic, Chinese, ChineseSimplified, ChineseTraditional, Unknown }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        static readonly string[] LocaleCodes = { "en", "tr", "pt", "ko", "fr", "de", "es", "ru", "it", "ar", "zh" };

        public static int targetFrameRate;

        /// <summary>This machine's language, from LANG (tr_TR.UTF-8 gives Turkish).</summary>
        public static SystemLanguage systemLanguage = LanguageOf(Environment.GetEnvironmentVariable("LANG") ?? "");

        public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Unity hands the address to the system browser, while this stub only prints it to the
        /// console.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);

        /// <summary>
        /// Unity takes systemLanguage from the device settings, while here only the first two
        /// letters of LANG count and their index in LocaleCodes is the enum value, so "tr_TR.UTF-8"
        /// gives index 1, Turkish, and a code not in the list gives Unknown.
        /// </summary>
        static SystemLanguage LanguageOf(string locale)
        {
            int index = Array.IndexOf(LocaleCodes, locale.Length >= 2 ? locale.Substring(0, 2) : locale);
            return index < 0 ? SystemLanguage.Unknown : (SystemLanguage)index;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, while Unity reports the current screen or window
        /// size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class PlayerPrefs
    {
        static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "arena-shooter", "playerprefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Unity keeps values in memory until Save or quit, whereas here every set rewrites the
        /// whole file at once, and newlines in a value become spaces.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value.Replace('\n', ' ');
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels of the last frame, for the host to show.</summary>
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Unity draws the text at the given position with the given style, while this stub ignores
        /// both and only records the text.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public static class Social
    {
        /// <summary>The best score reported to each leaderboard.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            Console.WriteLine("Leaderboard " + board + ": score " + score + " reported");
            callback?.Invoke(true);
        }

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
