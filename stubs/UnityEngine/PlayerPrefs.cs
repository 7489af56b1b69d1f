// Plain stand-in for Unity's engine (UnityEngine): PlayerPrefs kept in a text file in the working
// folder (PlayerPrefs.txt unless PlayerPrefs.path is set). The first access reads it, Save writes it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string s_path;
        private static Dictionary<string, object> s_values;

        /// <summary>The file the prefs live in; setting it (null for the default) makes the next access read that file.</summary>
        public static string path
        {
            get { return Path.GetFullPath(s_path ?? "PlayerPrefs.txt"); }
            set
            {
                s_path = value;
                // Values set since the last Save are dropped here without being written, and the
                // next read or write loads the newly named file instead.
                s_values = null;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>Writes every key to the file, one "type key value" line each (tab separated).</summary>
        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                string type = entry.Value is int ? "int" : "float";
                string value = entry.Value is int
                    ? ((int)entry.Value).ToString(CultureInfo.InvariantCulture)
                    : ((float)entry.Value).ToString("R", CultureInfo.InvariantCulture);
                text.Append(type).Append('\t').Append(entry.Key).Append('\t').Append(value).Append('\n');
            }
            // The whole file is rewritten each time, and nothing is written unless Save is called.
            File.WriteAllText(path, text.ToString());
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    // The file is read only once, on first use; later changes to it on disk are
                    // not seen.
                    s_values = Read(path);
                }
                return s_values;
            }
        }

        private static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = parts[1];
                if (parts[0] == "int")
                {
                    values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "float")
                {
                    values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
            }
            return values;
        }
    }
}
