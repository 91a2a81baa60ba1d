// Stand-in for the Unity engine's PlayerPrefs (the engine cannot be had here): the values are kept
// in a key=value text file, so they last between runs. The file is $KUBB_PLAYERPREFS or
// kubb.playerprefs in the current directory; it is read on first use and written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string path;

        public static int GetInt(string key)
        {
            string value = get(key);
            return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;
        }

        public static void SetInt(string key, int value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Values are stored as text with no type, so a key set with SetInt reads back here as that
        /// number, and any stored value reads back through GetString, where Unity gives the default
        /// for a key saved as another type.
        /// </summary>
        public static float GetFloat(string key)
        {
            string value = get(key);
            return value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key)
        {
            return get(key) ?? "";
        }

        public static void SetString(string key, string value)
        {
            set(key, value);
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in load())
            {
                text.Append(escape(pair.Key)).Append('=').Append(escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(path, text.ToString());
        }

        /// <summary>For the host and tests: forgets the values and reads the file again.</summary>
        public static void reload()
        {
            values = null;
            load();
        }

        private static string get(string key)
        {
            return load().TryGetValue(key, out string value) ? value : null;
        }

        private static void set(string key, string value)
        {
            load()[key] = value;
            Save();
        }

        private static Dictionary<string, string> load()
        {
            if (values != null)
            {
                return values;
            }
            path = Environment.GetEnvironmentVariable("KUBB_PLAYERPREFS");
            if (string.IsNullOrEmpty(path))
            {
                path = "kubb.playerprefs";
            }
            values = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        values[unescape(line.Substring(0, separator))] = unescape(line.Substring(separator + 1));
                    }
                }
            }
            return values;
        }

        private static string escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string unescape(string text)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i++;
                    c = text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
