// Stand-in for PreviewLabs.PlayerPrefs: typed saved values, written to a plain text file under persistentDataPath on every set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
        // A line is key, type (i, b or c) and value, split by tabs.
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
                        values[p[0]] = Parse(p[1], p[2]);
                    }
                return values;
            }
        }

        static object Parse(string type, string s)
        {
            if (type == "i") return int.Parse(s, inv);
            if (type == "b") return s == "1";
            float[] c = s.Split(' ').Select(x => float.Parse(x, inv)).ToArray();
            return new Color(c[0], c[1], c[2], c[3]);
        }

        static string Format(object v)
        {
            if (v is int) return "i\t" + ((int)v).ToString(inv);
            if (v is bool) return "b\t" + ((bool)v ? "1" : "0");
            Color c = (Color)v;
            return "c\t" + string.Join(" ", new[] { c.r, c.g, c.b, c.a }.Select(x => x.ToString(inv)));
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // The whole file is rewritten on every set, while PreviewLabs keeps changes in memory
            // until Flush is called.
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + Format(kv.Value)));
        }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }
        public static void SetBool(string key, bool value) { Set(key, value); }
        public static Color GetColor(string key, Color defaultValue) { return Get(key, defaultValue); }
        public static void SetColor(string key, Color value) { Set(key, value); }
    }
}
