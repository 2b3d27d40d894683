// Stand-in for Unity's UnityEngine.PlayerPrefs: ints, floats and strings in memory, written to the host's file on every Set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>File format: one key a line, "i|f|s TAB key TAB value", with \\, \t and \n escaped in key and value.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        private static void Save()
        {
            if (_file == null)
            {
                return;
            }
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in _values)
            {
                char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(_file, sb.ToString());
        }

        private static void Set(string key, object value)
        {
            _values[key] = value ?? "";
            Save();
        }

        /// <summary>Host: forgets every value, then reads the file if there is one (null keeps them in memory only).</summary>
        internal static void Reset(string file)
        {
            _values.Clear();
            _file = file;
            if (file == null || !File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        _values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        _values[key] = value;
                        break;
                }
            }
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
