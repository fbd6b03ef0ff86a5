// Stand-in for Unity's PlayerPrefs: kept in memory for the run, nothing is written to disk.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_Strings = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return s_Strings.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return s_Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_Strings[key] = value;
        }

        public static void DeleteAll()
        {
            s_Strings.Clear();
        }
    }
}
