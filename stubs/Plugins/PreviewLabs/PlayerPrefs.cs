// Stand-in for PreviewLabs.PlayerPrefs: typed saved values, written to a plain text file under persistentDataPath on every set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFor;
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // Loads the file of the current persistentDataPath the first time it is needed.
        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFor == Application.persistentDataPath) return values;
                loadedFor = Application.persistentDataPath;
                values.Clear();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) values[Unescape(p[0])] = Parse(p[1], Unescape(p[2]));
                    }
                return values;
            }
        }

        static object Parse(string type, string s)
        {
            switch (type)
            {
                case "i": return int.Parse(s, inv);
                case "f": return float.Parse(s, inv);
                case "b": return s == "1";
                case "c":
                    string[] c = s.Split(' ');
                    return new Color(float.Parse(c[0], inv), float.Parse(c[1], inv), float.Parse(c[2], inv), float.Parse(c[3], inv));
                default: return s;
            }
        }

        static string Format(object v, out string type)
        {
            if (v is int) { type = "i"; return ((int)v).ToString(inv); }
            if (v is float) { type = "f"; return ((float)v).ToString("R", inv); }
            if (v is bool) { type = "b"; return (bool)v ? "1" : "0"; }
            if (v is Color) { Color c = (Color)v; type = "c"; return string.Join(" ", c.r.ToString("R", inv), c.g.ToString("R", inv), c.b.ToString("R", inv), c.a.ToString("R", inv)); }
            type = "s"; return (string)v;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char n = s[++i];
                b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return b.ToString();
        }

        public static void Flush()
        {
            Dictionary<string, object> all = Values;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in all)
            {
                string type;
                string text = Format(kv.Value, out type);
                lines.Add(Escape(kv.Key) + "\t" + type + "\t" + Escape(text));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        static void Set(string key, object value) { Values[key] = value; Flush(); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Flush(); }
        public static void DeleteAll() { Values.Clear(); Flush(); }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }
        public static void SetBool(string key, bool value) { Set(key, value); }
        public static Color GetColor(string key, Color defaultValue) { return Get(key, defaultValue); }
        public static void SetColor(string key, Color value) { Set(key, value); }
    }
}
