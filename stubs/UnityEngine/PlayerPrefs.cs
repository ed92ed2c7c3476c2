// Headless stand-in for the game engine's PlayerPrefs: kept in $PREFS_DIR/prefs.json (default ./prefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object _lock = new object();
        static Dictionary<string, object> _values;

        public static string Folder
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("PREFS_DIR");
                return string.IsNullOrEmpty(d) ? Path.Combine(Directory.GetCurrentDirectory(), "prefs") : d;
            }
        }
        public static string FilePath => Path.Combine(Folder, "prefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null) _values = Load();
                return _values;
            }
        }

        static Dictionary<string, object> Load()
        {
            var d = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return d;
            var root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
            if (root == null) return d;
            foreach (var kv in root)
            {
                if (kv.Value is not JsonObject o) continue;
                if (o["int"] != null) d[kv.Key] = o["int"].GetValue<int>();
                else if (o["float"] != null) d[kv.Key] = o["float"].GetValue<float>();
                else if (o["string"] != null) d[kv.Key] = o["string"].GetValue<string>();
            }
            return d;
        }

        static void Write()
        {
            var root = new JsonObject();
            foreach (var kv in Values.OrderBy(k => k.Key, StringComparer.Ordinal))
            {
                var o = new JsonObject();
                if (kv.Value is int i) o["int"] = i;
                else if (kv.Value is float f) o["float"] = f;
                else o["string"] = (string)kv.Value;
                root[kv.Key] = o;
            }
            Directory.CreateDirectory(Folder);
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            File.Move(tmp, FilePath, true);
        }

        /// <summary>
        /// Each set writes the whole file at once. The engine keeps changes in memory and saves
        /// them on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { lock (_lock) { Values[key] = value; Write(); } }
        static T Get<T>(string key, T def) { lock (_lock) return Values.TryGetValue(key, out object v) && v is T t ? t : def; }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) { lock (_lock) return Values.ContainsKey(key); }

        // Host: every key with its value (int, float or string), sorted by key.
        public static IList<KeyValuePair<string, object>> Entries
        {
            get { lock (_lock) return Values.OrderBy(k => k.Key, StringComparer.Ordinal).ToList(); }
        }
        // Host: forget what is in memory; the next call reads the file again (a restart).
        public static void Reload() { lock (_lock) _values = null; }
    }
}
