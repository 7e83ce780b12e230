// Stand-in for Unity: PlayerPrefs (kept in a file beside the program), QualitySettings and Screen, which hold what the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        /// <summary>
        /// Stored in a text file beside the program, one key=value per line, while Unity keeps them
        /// in platform storage such as the Windows registry.
        /// </summary>
        private static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static float GetFloat(string key, float defaultValue) =>
            values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static int GetInt(string key, int defaultValue) =>
            values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));

        /// <summary>What an earlier run saved; the engine reads it at boot.</summary>
        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
    }

    public static class QualitySettings
    {
        private static int level;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    /// <summary>A full-screen window: its size is the current resolution.</summary>
    public static class Screen
    {
        /// <summary>
        /// Empty unless the host sets it, while Unity fills it with the display's supported modes.
        /// </summary>
        public static Resolution[] resolutions { get; set; } = new Resolution[0];
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;
    }
}
