// Replacement for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): saved
// values kept in a plain text file (FilePath), written on every change, so they survive a restart
// of the program.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>The file that holds the values; the host points it where it wants before the scene loads.</summary>
        public static string FilePath = "game.prefs";

        /// <summary>Read afresh on every call, so whoever writes the file between two calls is heard.</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                return File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return Values.TryGetValue(key, out string value) ? value == "1" : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, value ? "1" : "0");
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> values = Values;
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
